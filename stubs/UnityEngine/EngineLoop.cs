// Stand-in for the Unity engine's player loop: the scene and one frame of it, which the host steps.
// Messages (Awake, Start, Update, LateUpdate, OnCollisionEnter) are found by name, private ones too, and go to active objects only.
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static readonly List<GameObject> scene = new();
        internal static readonly List<Coroutine> coroutines = new();
        internal static readonly List<Repeat> repeats = new();
        internal static int frame;

        internal static Component[] Live() => scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();

        internal static void Send(Component _component, string _message, params object[] _args){
            if (_component.gameObject.activeInHierarchy) {
                // An exception leaves Step and ends the frame there, whereas Unity logs a script's
                // exception and carries on.
                _component.GetType().GetMethod(_message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(_component, BindingFlags.DoNotWrapExceptions, null, _args, null);
            }
        }

        public static void Step(float _deltaTime){
            frame++;
            Time.deltaTime = _deltaTime;
            Time.time += _deltaTime;
            // Awake waits for the next Step here. Unity calls it as soon as a component is added
            // to an active object.
            foreach (Component c in Live().Where(c => !c.awoken)) {
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (Component c in Live().Where(c => c.awoken && !c.started)) {
                c.started = true;
                Send(c, "Start");
            }
            foreach (Component c in Live().Where(c => c.started)) Send(c, "Update");
            foreach (Coroutine c in coroutines.ToArray()) {
                if (coroutines.Contains(c) && (!c.owner.gameObject.activeInHierarchy || c.Due && !c.Resume())) coroutines.Remove(c);
            }
            foreach (Repeat r in repeats.ToArray()) {
                if (r.target.gameObject.activeInHierarchy && Time.time >= r.next) {
                    r.next += r.rate;
                    Send(r.target, r.methodName);
                }
            }
            foreach (Component c in Live().Where(c => c.started)) Send(c, "LateUpdate");
            foreach (Rigidbody body in Live().OfType<Rigidbody>()) body.Move();
            Input.buttons.Clear();
        }

        // Empties the scene and starts the clock again, for a new level.
        public static void Clear(){
            foreach (GameObject o in scene) o.destroyed = true;
            scene.Clear();
            coroutines.Clear();
            repeats.Clear();
            Input.axes.Clear();
            Input.buttons.Clear();
            Time.time = 0;
            frame = 0;
            SceneManagement.SceneManager.active = new SceneManagement.Scene();
        }
    }

    class Repeat
    {
        public MonoBehaviour target;
        public string methodName;
        public float next, rate;
    }
}
