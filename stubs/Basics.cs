// Stand-in for Unity's value types and services: vectors, colours, Mathf, Random, AnimationCurve,
// Time, Debug, Application, PlayerPrefs, Input, Screen and HideInInspector. Input and Screen are set
// by the host before a frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color blue { get { return new Color(0, 0, 1); } }
        /// <summary>
        /// Prints as (1, 0, 0, 1) using the current culture; Unity prints RGBA(1.000, 0.000, 0.000,
        /// 1.000).
        /// </summary>
        public override string ToString() { return "(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Mathf
    {
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// Never reaches max here, since NextDouble stays below 1; Unity's float Range can return
        /// max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

        // max excluded.
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        // Linear between keys, clamped to the first and last key.
        public float Evaluate(float t)
        {
            // Unity instead interpolates with each key's tangents, which two-argument keyframes
            // set flat, so its values between keys differ from this straight line.
            if (t <= keys[0].time)
                return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (t - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        static string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");

        public static string persistentDataPath
        {
            get
            {
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "colour-game");
                Directory.CreateDirectory(path);
                return path;
            }
            set { path = value; }
        }
    }

    // Kept in a file in persistentDataPath, one "key=value" a line, read again on a new launch.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, int> read()
        {
            if (values == null)
            {
                values = new Dictionary<string, int>();
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] kv = line.Split('=');
                        values[kv[0]] = int.Parse(kv[1]);
                    }
            }
            return values;
        }

        public static bool HasKey(string key) { return read().ContainsKey(key); }
        public static int GetInt(string key) { return read().TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { read()[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in read())
                lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(file, lines);
        }
    }

    // Mouse button 0 only. The host sets buttonHeld and mousePosition; down and up come from the
    // change since the last frame.
    public static class Input
    {
        static bool wasHeld;
        public static bool buttonHeld { get; set; }
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonHeld && !wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && buttonHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !buttonHeld && wasHeld; }

        internal static void endFrame() { wasHeld = buttonHeld; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here; in Unity, width and height are read-only.
        /// </summary>
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public class HideInInspector : Attribute
    {
    }
}
