// Stand-in for the Unity engine's value types and static helpers (Vector3, Quaternion, Color, Mathf, Random, Time,
// LayerMask, Input, WaitForSeconds, Coroutine, the inspector attributes): only what is called.
using System.Collections;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 _a, Vector3 _b) => new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z);
        public static Vector3 operator -(Vector3 _a, Vector3 _b) => new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z);
        public static Vector3 operator *(Vector3 _a, float _d) => new Vector3(_a.x * _d, _a.y * _d, _a.z * _d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// This holds no rotation values, while Unity's identity is (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask _mask) => _mask.value;
        public static implicit operator LayerMask(int _value) => new LayerMask { value = _value };
    }

    public static class Mathf
    {
        public static float Clamp(float _value, float _min, float _max) => Math.Clamp(_value, _min, _max);

        public static float SmoothStep(float _from, float _to, float _t){
            _t = Math.Clamp(_t, 0, 1);
            _t = _t * _t * (3 - 2 * _t);
            return _from + (_to - _from) * _t;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new();
        public static int Range(int _minInclusive, int _maxExclusive) => generator.Next(_minInclusive, _maxExclusive);
        /// <summary>
        /// NextDouble stays below 1, so the maximum is never drawn, while Unity's float Range
        /// includes it.
        /// </summary>
        public static float Range(float _minInclusive, float _maxInclusive) => _minInclusive + (float)generator.NextDouble() * (_maxInclusive - _minInclusive);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    // What the host read from the devices for this frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        public static readonly HashSet<string> buttons = new();
        /// <summary>
        /// An axis or button the host never set reads as 0 or false here. Unity throws
        /// ArgumentException for names missing from its input settings.
        /// </summary>
        public static float GetAxisRaw(string _axisName) => axes.GetValueOrDefault(_axisName);
        public static bool GetButtonDown(string _buttonName) => buttons.Contains(_buttonName);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float _seconds) => seconds = _seconds;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        int frame;
        float wakeTime;

        internal bool Due => EngineLoop.frame > frame && Time.time >= wakeTime;

        internal bool Resume(){
            if (!routine.MoveNext()) return false;
            frame = EngineLoop.frame;
            wakeTime = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string _header) { }
    }

    public class SerializeFieldAttribute : Attribute { }
}
