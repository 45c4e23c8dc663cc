// A small working replacement for UnityEngine.PlayerPrefs, kept in PlayerPrefs.json under Engine.DataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static partial class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> prefs;
        static string loadedFrom;

        /// <summary>
        /// Prefs live in a JSON file under Engine.DataPath in this stub, where Unity keeps them in
        /// a platform store such as the Windows registry or Android shared preferences.
        /// </summary>
        static string FilePath { get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); } }

        // File format: {"key": {"s": "text"}} / {"i": 5} / {"f": 1.5}, so each key keeps its type.
        static Dictionary<string, object> Prefs
        {
            get
            {
                string path = FilePath;
                if (prefs != null && loadedFrom == path) return prefs;
                prefs = new Dictionary<string, object>();
                loadedFrom = path;
                if (!File.Exists(path)) return prefs;
                try
                {
                    using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                        foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                            foreach (JsonProperty v in p.Value.EnumerateObject())
                                prefs[p.Name] = v.Name == "i" ? v.Value.GetInt32() : v.Name == "f" ? v.Value.GetSingle() : (object)v.Value.GetString();
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message); }
                return prefs;
            }
        }

        static void Set(string key, object value) { lock (gate) Prefs[key] = value; }
        static object Get(string key) { lock (gate) return Prefs.TryGetValue(key, out object v) ? v : null; }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key) is string s ? s : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key) is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key) is float f ? f : defaultValue; }
        public static bool HasKey(string key) { lock (gate) return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) Prefs.Remove(key); }

        /// <summary>
        /// Save is the only writer of the file, and Unload reaches it through Save; Unity also
        /// writes prefs on its own when the application quits, and this stub has no such step.
        /// </summary>
        public static void Save()
        {
            lock (gate)
            {
                if (prefs == null) return;
                using (var ms = new MemoryStream())
                {
                    using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
                    {
                        w.WriteStartObject();
                        foreach (var kv in prefs)
                        {
                            w.WriteStartObject(kv.Key);
                            if (kv.Value is int i) w.WriteNumber("i", i);
                            else if (kv.Value is float f) w.WriteNumber("f", f);
                            else w.WriteString("s", (string)kv.Value);
                            w.WriteEndObject();
                        }
                        w.WriteEndObject();
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
                    File.WriteAllBytes(loadedFrom, ms.ToArray());
                }
            }
        }

        // Forgets what is in memory (after saving it) so the next read comes from the file at the current path.
        internal static void Unload() { Save(); lock (gate) { prefs = null; loadedFrom = null; } }
    }
}
