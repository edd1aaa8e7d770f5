// Stand-in for the Unity engine's value types and static services that the scripts call: vectors,
// rotations kept as Euler degrees, colours, maths, time, PlayerPrefs (in memory for the run),
// application and quality settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    /// <summary>
    /// Keeps the Euler degrees exactly as given, with no x, y, z, w parts and no wrapping into 0 to
    /// 360, unlike Unity, which stores a quaternion and returns eulerAngles normalised.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * System.Math.Clamp(t, 0f, 1f);
        }

        public static float Abs(float f) { return System.Math.Abs(f); }

        public static float Round(float f) { return (float)System.Math.Round(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        /// <summary>Scaled seconds since the run began; Invoke and WaitForSeconds count in it.</summary>
        internal static double clock;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value) { values[key] = value; }

        public static void DeleteAll() { values.Clear(); }

        /// <summary>Every saved key and value, for the host's show.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
    }

    /// <summary>
    /// Empty in this stub, so there is no progress or isDone, unlike Unity's AsyncOperation.
    /// </summary>
    public class AsyncOperation
    {
    }

    public static class Application
    {
        internal static bool quitting;

        /// <summary>True once Quit was called: the host ends.</summary>
        public static bool isQuitting { get { return quitting; } }

        public static void Quit() { quitting = true; }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            return new AsyncOperation();
        }
    }

    public static class QualitySettings
    {
        static int level;

        /// <summary>
        /// Only records the index and ignores the second argument, whereas Unity applies the
        /// settings of that quality level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
    }
}
