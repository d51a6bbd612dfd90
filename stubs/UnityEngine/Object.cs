// Stand-in for the Unity engine's objects (UnityEngine.Object, GameObject, Component, MonoBehaviour, Transform):
// only what the game's scripts, the example and the tests call. The scene they live in is EngineLoop's.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Alive(Object _object) => _object is Component component ? Alive(component.gameObject) : !ReferenceEquals(_object, null) && !_object.destroyed;
        public static implicit operator bool(Object _object) => Alive(_object);
        public static bool operator ==(Object _a, Object _b) => ReferenceEquals(_a, _b) || !Alive(_a) && !Alive(_b);
        public static bool operator !=(Object _a, Object _b) => !(_a == _b);
        public override bool Equals(object _other) => base.Equals(_other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => EngineLoop.Live().OfType<T>().FirstOrDefault();

        public static GameObject Instantiate(GameObject _original, Vector3 _position, Quaternion _rotation){
            // The rotation argument is ignored and the copy keeps the original's angles, unlike
            // Unity.
            GameObject copy = _original.Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = _position;
            return copy;
        }

        public static void Destroy(GameObject _gameObject){
            // Destruction takes effect at once here, while Unity delays it until after the current
            // Update loop.
            _gameObject.destroyed = true;
            EngineLoop.scene.Remove(_gameObject);
            foreach (Transform child in _gameObject.transform.children.ToArray()) Destroy(child.gameObject);
        }

        public static void DontDestroyOnLoad(GameObject _target) => _target.keep = true;
    }

    public class GameObject : Object
    {
        public Transform transform;
        public int layer;
        public string tag = "Untagged";
        internal bool active = true, keep;
        internal readonly List<Component> components = new();

        public GameObject(string _name){
            name = _name;
            transform = AddComponent<Transform>();
            EngineLoop.scene.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool _value) => active = _value;

        public T AddComponent<T>() where T : Component, new(){
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal GameObject Root() => transform.parent ? transform.parent.gameObject.Root() : this;

        internal GameObject Copy(Transform _parent){
            GameObject copy = new GameObject(name) { layer = layer, tag = tag, active = active };
            copy.transform.parent = _parent;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.localEulerAngles = transform.localEulerAngles;
            copy.components.AddRange(components.Skip(1).Select(c => c.Clone(copy)));
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// This searches inactive objects too, unlike Unity's default, which returns components on
        /// active objects only.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public bool CompareTag(string _tag) => gameObject.tag == _tag;

        internal virtual Component Clone(GameObject _to){
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = _to;
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public Coroutine StartCoroutine(IEnumerator _routine){
            Coroutine coroutine = new Coroutine { routine = _routine, owner = this };
            if (coroutine.Resume()) EngineLoop.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine _coroutine) => EngineLoop.coroutines.Remove(_coroutine);

        public void InvokeRepeating(string _methodName, float _time, float _repeatRate) =>
            EngineLoop.repeats.Add(new Repeat { target = this, methodName = _methodName, next = Time.time + _time, rate = _repeatRate });

        public static void print(object _message) => Console.WriteLine(_message);
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position is a plain field, so children do not move with their parent, unlike Unity,
        /// where position is world space and follows the parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new();
        Vector3 angles;
        Transform parentTransform;

        public Vector3 localEulerAngles {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }
        /// <summary>
        /// This returns the local angles, and TransformDirection also uses only these. Unity
        /// applies the parents' rotation in both.
        /// </summary>
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        static float Wrap(float _angle) => (_angle % 360 + 360) % 360;

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Only a direct child's name matches here; Unity also accepts a path such as a/b.
        /// </summary>
        public Transform Find(string _name) => children.FirstOrDefault(c => c.gameObject.name == _name);

        public void Rotate(Vector3 _eulers) => localEulerAngles = angles + _eulers;

        public Vector3 TransformDirection(Vector3 _direction){
            float x = angles.x * MathF.PI / 180, y = angles.y * MathF.PI / 180, z = angles.z * MathF.PI / 180;
            Vector3 d = _direction;
            d = new Vector3(d.x * MathF.Cos(z) - d.y * MathF.Sin(z), d.x * MathF.Sin(z) + d.y * MathF.Cos(z), d.z);
            d = new Vector3(d.x, d.y * MathF.Cos(x) - d.z * MathF.Sin(x), d.y * MathF.Sin(x) + d.z * MathF.Cos(x));
            return new Vector3(d.x * MathF.Cos(y) + d.z * MathF.Sin(y), d.y, d.z * MathF.Cos(y) - d.x * MathF.Sin(y));
        }
    }
}
