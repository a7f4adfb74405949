// Stand-in for the Unity engine (not rebuilt): PlayerPrefs, kept in memory and saved to PlayerPrefs.json in the persistent folder.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _prefs = new Dictionary<string, object>();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        public static int GetInt(string key, int defaultValue = 0) => _prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => _prefs[key] = value;
        public static string GetString(string key, string defaultValue = "") => _prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => _prefs[key] = value;
        public static void DeleteAll() => _prefs.Clear();
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(_prefs));

        internal static void Clear() => _prefs.Clear();

        /// <summary>
        /// The stored file is read only when this runs, and the clear drops any key set before it,
        /// while Unity has stored prefs ready from startup.
        /// </summary>
        internal static void Load()
        {
            _prefs.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                _prefs[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : (string)p.Value;
        }
    }
}
