// Stand-in for the engine's value types and static services (UnityEngine): vectors, time, input,
// random numbers, JSON, files and resources. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        /// <summary>Turns the direction of a toward b by the fraction t of the angle between them, and eases the length.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float la = a.magnitude, lb = b.magnitude;
            if (la == 0 || lb == 0)
                return Lerp(a, b, t);
            Vector3 na = a / la, nb = b / lb;
            float dot = Math.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1f, 1f);
            float omega = (float)Math.Acos(dot);
            Vector3 direction = omega < 1e-5f ? na : (na * (float)Math.Sin((1 - t) * omega) + nb * (float)Math.Sin(t * omega)) / (float)Math.Sin(omega);
            return direction * Mathf.Lerp(la, lb, t);
        }

        /// <summary>
        /// Prints only x and y, unlike Unity, which prints all three components.
        /// </summary>
        public override string ToString() => $"({x:0.0}, {y:0.0})";
    }

    /// <summary>A turn about z only: the scenes are flat.</summary>
    public struct Quaternion
    {
        internal float angle;

        internal Quaternion(float angle) { this.angle = angle; }

        public static Quaternion identity => new Quaternion(0);

        public Vector3 eulerAngles => new Vector3(0, 0, angle);

        internal static Vector3 Turn(Vector3 v, float degrees)
        {
            double r = degrees * Math.PI / 180;
            float c = (float)Math.Cos(r), s = (float)Math.Sin(r);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1, 1, 1);
        public static Color cyan => new Color(0, 1, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public static bool operator ==(Color p, Color q) => p.r == q.r && p.g == q.g && p.b == q.b && p.a == q.a;
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object o) => o is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
    }

    public static class Mathf
    {
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time => (float)Engine.time;

        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { A, D, Space, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

        public static int touchCount => Engine.touches.Count;

        public static Touch[] touches => Engine.touches.ToArray();
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed width, unlike Unity, which reports the real screen or window.
        /// </summary>
        public static int width => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>Both ends can come up.</summary>
        public static float Range(float min, float max) => min + (float)(generator.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);

        /// <summary>The max is left out.</summary>
        public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public properties are written as well as fields, unlike Unity's JsonUtility, which
        /// writes serializable fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; }

        /// <summary>
        /// Always true, unlike Unity, where it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;

        public static void Quit() => Engine.quit = true;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> store = new Dictionary<string, string>();

        public static void DeleteKey(string key) => store.Remove(key);
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Engine.resources.TryGetValue(path, out List<Object> found) ? found.OfType<T>().ToArray() : new T[0];
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Draws nothing, unlike Unity, which draws the line in the scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine { }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
