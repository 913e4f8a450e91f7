// A plain stand-in for the Unity engine, not the real thing: maths, time, input, saved prefs,
// the application and the log, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    /// <summary>Keeps the Euler angles it was made from.</summary>
    public struct Quaternion
    {
        public float x, y, z;
        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// The fields hold the angles in degrees, unlike Unity, whose Quaternion holds the four
        /// components x, y, z, w of a rotation.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color green => new Color { g = 1, a = 1 };
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => rng.Next(min, max);
        /// <summary>Both ends in.</summary>
        public static float Range(float min, float max) => min + rng.Next(0, 1000001) / 1000000f * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>A fixed frame of 0.02 s, scaled.</summary>
        public static float deltaTime => Engine.Frame * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing, unlike Unity, which draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Input
    {
        static readonly HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();
        /// <summary>True for the one frame after the host part pressed the button.</summary>
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        /// <summary>The host part's press, not Unity's API.</summary>
        public static void Press(string buttonName) => pressed.Add(buttonName);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only for the run, unlike Unity, which keeps them on disk between runs.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = name;
        public static void Quit() => Engine.Quit = true;
    }
}
