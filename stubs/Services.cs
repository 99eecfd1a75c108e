// Stand-in for Unity's engine services: Time, PlayerPrefs (kept in a file), Debug (to the console),
// Application.LoadLevel, Resources.Load, Physics.Raycast (a flat ground at y = 0) and RenderSettings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter in this stub, unlike Unity, where the fixed timestep
        /// defaults to 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static double realtime;
    }

    public static class PlayerPrefs
    {
        internal static string path = "PlayerPrefs.prefs";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')))
                        {
                            string value = Uri.UnescapeDataString(line[2]);
                            values[Uri.UnescapeDataString(line[0])] = line[1] == "i" ? (object)int.Parse(value) : value;
                        }
                    }
                }
                return values;
            }
        }

        internal static void Reload() { values = null; }

        static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : "s")
                + "\t" + Uri.EscapeDataString(kv.Value.ToString())));
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }

        /// <summary>
        /// Every SetInt, SetString and DeleteKey call rewrites the whole file at once; Unity keeps
        /// changes in memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }

        public static void SetString(string key, string value) { Values[key] = value; Save(); }

        public static void DeleteKey(string key) { Values.Remove(key); Save(); }

        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadLevel(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered by the host");
                return;
            }
            // The old root objects are destroyed and the new scene is built within this call;
            // Unity finishes a LoadLevel at the next frame.
            foreach (GameObject go in Engine.objects.Where(o => !o.transform.root.gameObject.isPrefab && o.transform.parent == null).ToList())
            {
                Engine.DestroyNow(go);
            }
            scenes[name]();
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return assets.TryGetValue(path, out Object asset) ? asset : null; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // The only surface is a flat ground at y = 0.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (origin.y < 0f || direction.y >= 0f) return false;
            hit.point = origin + direction * (origin.y / -direction.y);
            return true;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;
    }
}
