// A stand-in of the Unity engine, for running the game's scripts here: input, time, the log and
// the math types. Only what the scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d) {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
    }

    public static class Mathf {
        /// <summary>Halves round to the even number.</summary>
        public static int RoundToInt(float f) {
            return (int)Math.Round(f);
        }
    }

    public static class Random {
        private static System.Random random = new System.Random();

        /// <summary>From min up to, but not including, max.</summary>
        public static int Range(int min, int max) {
            return random.Next(min, max);
        }
    }

    /// <summary>The log goes to standard error; lines are drawn only in Unity's editor.</summary>
    public static class Debug {
        public static void Log(object message) {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message) {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message) {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) {
        }
    }

    /// <summary>The buttons held and the axes of this frame, as the host fed them.</summary>
    public static class Input {
        internal static HashSet<string> held = new HashSet<string>();
        private static HashSet<string> heldBefore = new HashSet<string>();
        private static IDictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Feed(ICollection<string> buttons, IDictionary<string, float> axesNow) {
            heldBefore = held;
            held = new HashSet<string>(buttons);
            axes = axesNow;
        }

        public static bool GetButtonDown(string buttonName) {
            return held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName) {
            return !held.Contains(buttonName) && heldBefore.Contains(buttonName);
        }

        /// <summary>-1, 0 or 1.</summary>
        public static float GetAxisRaw(string axisName) {
            float value;
            axes.TryGetValue(axisName, out value);
            return Math.Sign(value);
        }
    }

    /// <summary>Every frame lasts a tenth of a second and runs five physics steps, of Unity's default fiftieth.</summary>
    public static class Time {
        public static float deltaTime { get { return 0.1f; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Application {
        /// <summary>For the host: whether the game asked to quit.</summary>
        public static bool quitCalled { get; internal set; }

        public static void Quit() {
            quitCalled = true;
        }
    }
}
