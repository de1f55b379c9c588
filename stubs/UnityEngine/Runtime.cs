// Stand-in for the Unity engine: Time, Input, Screen, Application and PlayerPrefs.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A frame is 1/60 s; deltaTime and time follow timeScale.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>Set by the typed commands: a key or a release lasts one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool held, released;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    /// <summary>Kept in a file in the working folder, so progress stays between runs.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        internal static Dictionary<string, object> prefs;

        static Dictionary<string, object> all
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(file))
                        foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')))
                            prefs[p[1]] = p[0] == "int" ? int.Parse(p[2]) : p[2];
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) => all.ContainsKey(key);
        public static int GetInt(string key) => all.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => all.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => save(key, value);
        public static void SetString(string key, string value) => save(key, value);

        public static void DeleteAll()
        {
            all.Clear();
            save(null, null);
        }

        static void save(string key, object value)
        {
            if (key != null) all[key] = value;
            File.WriteAllLines(file, all.Select(p => (p.Value is int ? "int\t" : "string\t") + p.Key + "\t" + p.Value));
        }
    }
}
