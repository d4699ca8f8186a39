// Stand-in for Unity's runtime services: Debug (to standard error), Time, Application, PlayerPrefs (a file under
// persistentDataPath), Screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Backs Unity's static services with plain state. Time moves only when the player loop writes
    /// its frame fields, and Application paths come from the working and base directories.
    /// PlayerPrefs loads a single JSON file on first use and rewrites it on each change.
    /// </summary>
    public static class Debug
    {
        private static void Write(string level, object message)
        {
            Console.Error.WriteLine(level + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception);
        }
    }

    public static class Time
    {
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static float frameTime;
        internal static int frames;
        internal static float frameDelta = 1f / 30f;

        public static float deltaTime
        {
            get { return frameDelta * timeScale; }
        }

        public static float time
        {
            // Returns the unscaled frame time, so timeScale has no effect here, while Unity's
            // Time.time advances by the scaled delta.
            get { return frameTime; }
        }

        public static float unscaledTime
        {
            get { return frameTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        internal static bool editor;
        internal static string persistentPath = Path.Combine(Directory.GetCurrentDirectory(), ".unity");

        public static bool isEditor
        {
            get { return editor; }
        }

        public static string persistentDataPath
        {
            get { return persistentPath; }
        }

        // The placeholder assets folder shipped beside the player.
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, PlayerLoopHost.AssetsFolder); }
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        // Values are stored with a type mark ("s:", "i:", "f:"); every change is written through.
        private static void Put(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        private static string Get(string key, char type)
        {
            return Values.TryGetValue(key, out string v) && v.Length >= 2 && v[0] == type ? v.Substring(2) : null;
        }

        public static void SetString(string key, string value)
        {
            Put(key, "s:" + value);
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Screen
    {
        public static int width
        {
            // A fixed portrait size, unlike Unity, which reports the actual screen or window.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }

        public static Rect safeArea
        {
            get { return new Rect(0, 0, width, height); }
        }
    }
}
