// Stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): loading a scene clears the one there is.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string _sceneName){
            // Loads at once; Unity completes a load on the next frame.
            foreach (GameObject o in EngineLoop.scene.Where(o => !o.Root().keep).ToArray()) Object.Destroy(o);
            active = new Scene { name = _sceneName };
        }
    }
}
