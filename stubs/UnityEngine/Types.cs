// Stand-in for the Unity engine's value types, settings, input and plain components (see Object.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Input.GetKeyUp here is true on every frame the key is held, the same as GetKey, until
    /// EndFrame clears the set; Unity's GetKeyUp is true only on the frame the key is released.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = { new GradientColorKey(new Color(1f, 1f, 1f), 0f) };

        public Color Evaluate(float time)
        {
            int i = Mathf.Segment(colorKeys.Length, k => colorKeys[k].time, time, out float f);
            Color from = colorKeys[i].color, to = colorKeys[Math.Min(i + 1, colorKeys.Length - 1)].color;
            return new Color(from.r + (to.r - from.r) * f, from.g + (to.g - from.g) * f, from.b + (to.b - from.b) * f, from.a + (to.a - from.a) * f);
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>A curve through its keys; here it interpolates linearly and holds the end values.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public int length => keys.Length;

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            int i = Mathf.Segment(keys.Length, k => keys[k].time, time, out float f);
            return f == 0f ? keys[i].value : keys[i].value + (keys[i + 1].value - keys[i].value) * f;
        }
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + (target > current ? maxDelta : -maxDelta);

        // The key index at or before time and the fraction of the way to the next key; the ends
        // hold, and NaN gives the first key.
        internal static int Segment(int count, Func<int, float> timeOf, float time, out float fraction)
        {
            fraction = 0f;
            if (!(time > timeOf(0))) return 0;
            for (int i = 0; i + 1 < count; i++)
            {
                if (time < timeOf(i + 1))
                {
                    fraction = (time - timeOf(i)) / (timeOf(i + 1) - timeOf(i));
                    return i;
                }
            }
            return count - 1;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime from the real frame time; here it stays at 0.05 seconds unless
        /// code in this assembly sets it.
        /// </summary>
        public static float deltaTime { get; internal set; } = 0.05f;
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
    }

    /// <summary>Saved settings; here they are kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool mouseUp;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keys.Contains(key);

        internal static void EndFrame()
        {
            mouseUp = false;
            keys.Clear();
        }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only "UI" is known here, so every other name gives -1, even built-in layers such as
        /// "Default" that Unity maps to their index.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "UI" ? 5 : -1;
    }

    /// <summary>Here the world is laid out in screen units, so a screen point is its world point.</summary>
    public class Camera : Behaviour
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    /// <summary>A box collider: size around the object's position plus offset.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 offset, size;

        /// <summary>
        /// The box is centred on localPosition and ignores scale, rotation and parents; Unity tests
        /// the collider's world-space shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point) =>
            Math.Abs(point.x - transform.localPosition.x - offset.x) * 2 <= size.x && Math.Abs(point.y - transform.localPosition.y - offset.y) * 2 <= size.y;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    /// <summary>Records what it is told to play and set; no animation runs.</summary>
    public class Animator : Behaviour
    {
        public string state;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void Play(string stateName) => state = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
        public void SetFloat(string parameter, float value) => parameters[parameter] = value;
        public void SetBool(string parameter, bool value) => parameters[parameter] = value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// withChildren is ignored here; in Unity, true also plays the child particle systems.
        /// </summary>
        public void Play(bool withChildren = true) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
