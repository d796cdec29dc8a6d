// Stand-in for Unity's PlayerPrefs (UnityEngine): one JSON file, Application.persistentDataPath/PlayerPrefs.txt, written on every change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // key -> [type ("i" or "s"), value]
        static Dictionary<string, string[]> cache;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void DropCache() => cache = null;

        static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (cache is null)
                {
                    cache = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string[]>();
                }
                return cache;
            }
        }

        static void Set(string key, string type, string value)
        {
            Prefs[key] = new[] { type, value };
            // Each change writes the file at once here, whereas Unity keeps changes in memory
            // until Save or quit.
            Save();
        }

        static string Get(string key, string type) => Prefs.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;

        public static void SetInt(string key, int value) => Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value ?? "");

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i");
            return v is null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }
    }
}
