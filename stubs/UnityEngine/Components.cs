// Stand-in for the Unity engine's built-in components and physics (Rigidbody, Collider, Collision, Physics, Animator,
// SpriteRenderer, Sprite, MeshRenderer, Material, AudioSource, AudioClip, Gizmos): only what is called. Nothing is drawn or heard:
// a renderer keeps its values, an audio source prints what plays.
namespace UnityEngine
{
    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // Gravity and velocity move the body; it stops on the height of a collider tagged "Ground" and tells its scripts once.
        internal void Move(){
            Vector3 from = transform.position;
            velocity.y -= 9.81f * Time.deltaTime;
            Vector3 to = from + velocity * Time.deltaTime;
            Collider ground = EngineLoop.Live().OfType<Collider>().FirstOrDefault(c => c.CompareTag("Ground") && from.y >= c.transform.position.y && to.y <= c.transform.position.y);
            if (ground) {
                to.y = ground.transform.position.y;
                velocity.y = 0;
            }
            transform.position = to;
            if (ground && from.y > to.y) {
                foreach (Component component in gameObject.components.ToArray()) EngineLoop.Send(component, "OnCollisionEnter", new Collision { collider = ground });
            }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Distance is measured to each collider's transform position, whereas Unity tests the
        /// collider's shape against the sphere.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 _position, float _radius, int _layerMask) =>
            EngineLoop.Live().OfType<Collider>().Where(c => (_layerMask & 1 << c.gameObject.layer) != 0 && (c.transform.position - _position).magnitude <= _radius).ToArray();
    }

    public class Animator : Component
    {
        public string state;
        public void Play(string _stateName) => state = _stateName;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new();

        public Color color { get => GetColor("_BaseColor"); set => SetColor("_BaseColor", value); }
        public Color GetColor(string _name) => colors.GetValueOrDefault(_name);
        public void SetColor(string _name, Color _value) => colors[_name] = _value;
        internal Material Copy() => new Material { name = name, colors = new(colors) };
    }

    public class MeshRenderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material => materials[0];

        internal override Component Clone(GameObject _to){
            MeshRenderer copy = (MeshRenderer)base.Clone(_to);
            copy.materials = materials.Select(m => m.Copy()).ToArray();
            return copy;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// This is never set back to false here, unlike Unity, where it clears when the clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play(){
            isPlaying = true;
            Console.WriteLine(gameObject.name + " plays");
        }

        public void PlayOneShot(AudioClip _clip, float _volumeScale){
            isPlaying = true;
            Console.WriteLine($"{gameObject.name} plays {_clip.name} at volume {_volumeScale}");
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 _center, float _radius) { }
    }
}
