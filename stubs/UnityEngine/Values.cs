// Stand-in for the Unity engine: value types, time, logging and the player's settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// A negative t gives a value below zero here, because C#'s % keeps the sign of t. Unity first
    /// wraps t into 0 to 2*length. For example, t = -0.5 and length 1 give -0.5 here and 0.5 in
    /// Unity.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3();

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public class Material : Object
    {
        public Color color;
    }

    public static class Mathf
    {
        public static float PingPong(float t, float length)
        {
            return length - Math.Abs(t % (2 * length) - length);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>A whole number from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>time and deltaTime are scaled, so a timeScale of 0 stops them.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds : IWait
    {
        readonly float until;

        public WaitForSeconds(float seconds)
        {
            until = Time.time + seconds;
        }

        bool IWait.waiting()
        {
            return Time.time < until;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath once saved.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> prefs
        {
            get
            {
                // Unity's persistentDataPath is read-only. Here, changing it drops any unsaved
                // values and reads the file in the new folder.
                if (loadedFrom != Application.persistentDataPath)
                {
                    loadedFrom = Application.persistentDataPath;
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static string file
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        public static string GetString(string key, string defaultValue)
        {
            return prefs.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return prefs.TryGetValue(key, out string value) ? int.Parse(value) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value.ToString();
        }

        public static void Save()
        {
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }
    }
}
