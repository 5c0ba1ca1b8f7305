// Part of the stand-in for the Unity engine: saved preferences in one JSON file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    // Keys in Application.persistentDataPath/PlayerPrefs.json as { "key": { "int"|"float"|"string": value } },
    // written at every change and read again whenever that folder changes.
    public static class PlayerPrefs
    {
        internal static string loadedFrom;
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        private static Dictionary<string, object> Values
        {
            get
            {
                // Unity keeps preferences in a platform store, such as the registry on Windows,
                // not in a JSON file under persistentDataPath.
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != loadedFrom)
                {
                    loadedFrom = file;
                    values = new Dictionary<string, object>();
                    using JsonDocument doc = JsonDocument.Parse(File.Exists(file) ? File.ReadAllText(file) : "{}");
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        JsonProperty v = p.Value.EnumerateObject().First();
                        values[p.Name] = v.Name == "int" ? v.Value.GetInt32() : v.Name == "float" ? v.Value.GetSingle() : (object)v.Value.GetString();
                    }
                }
                return values;
            }
        }

        private static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every change is written to disk at once here, whereas Unity keeps changes in memory
            // until Save or application quit.
            Save();
        }

        public static void Save()
        {
            Dictionary<string, Dictionary<string, object>> data = Values.ToDictionary(kv => kv.Key,
                kv => new Dictionary<string, object> { [kv.Value is int ? "int" : kv.Value is float ? "float" : "string"] = kv.Value });
            File.WriteAllText(loadedFrom, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
    }
}
