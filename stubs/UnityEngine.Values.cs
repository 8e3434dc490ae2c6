// Stand-in for the Unity engine's value types and services (UnityEngine): time, input, random
// numbers, logs, saved preferences and the application. Logs and opened URLs go to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }

        public static Color yellow
        {
            get { return new Color(1, 1, 0, 1); }
        }

        /// <summary>
        /// The name of a named colour, alpha aside; else its RGB.
        /// </summary>
        public override string ToString()
        {
            if (r == 1 && g == 0 && b == 0) return "red";
            if (r == 1 && g == 1 && b == 0) return "yellow";
            if (r == 1 && g == 1 && b == 1) return "white";
            return "RGB(" + r + ", " + g + ", " + b + ")";
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public enum KeyCode
    {
        Backspace = 8,
        Escape = 27
    }

    public enum SystemLanguage
    {
        English,
        Russian
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static KeyCode[] KeysUp = new KeyCode[0];

        public static bool GetKeyUp(KeyCode key)
        {
            return Array.IndexOf(KeysUp, key) >= 0;
        }
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        /// <summary>
        /// From min up to max, max excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return Generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception);
        }
    }

    /// <summary>
    /// Kept in memory for as long as the process runs.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> Ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Russian where the LANG setting starts with "ru", else English.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;
            }
        }

        public static event Action quitting;

        public static void Quit()
        {
            if (quitting != null) quitting();
        }

        /// <summary>
        /// Prints the URL where the engine would hand it to the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL: " + url);
        }
    }
}
