/*
 * Stores string values per category and key as JSON. Reads take a saved value first, then fall
 * back to the category's resource JSON. The saved values are read from PlayerPrefs once per
 * category and cached, and the resource file is also loaded once and cached. Writes go into the
 * cached saved JSON; when saveNow is set, every category changed since the last save is written
 * back to PlayerPrefs.
 */
using System.Collections.Generic;
using System.Globalization;
using SimpleJSON;
using UnityEngine;

namespace RalbeVex.Public
{
    /// <summary>
    /// Key/values by category. A resource category is read from a JSON file in Resources; what is
    /// set is saved per category as JSON in PlayerPrefs and read before the resource values.
    /// </summary>
    public static class AY_Data
    {
        private const string PREFS_KEY = "AY_Data.";

        private static Dictionary<string, string> resourcePaths = new Dictionary<string, string>();
        private static Dictionary<string, JSONNode> resources = new Dictionary<string, JSONNode>();
        private static Dictionary<string, JSONNode> saved = new Dictionary<string, JSONNode>();
        private static HashSet<string> unsaved = new HashSet<string>();

        public static void AddResourceCategory(string category, string resourcePath)
        {
            resourcePaths[category] = resourcePath;
            // Drops a cached file so the next read loads the new path.
            resources.Remove(category);
        }

        /// <summary>
        /// Forgets what was read, so the next read comes from PlayerPrefs and Resources again.
        /// </summary>
        internal static void Reload()
        {
            resources.Clear();
            saved.Clear();
            // Changes made with saveNow false and not yet written are lost here.
            unsaved.Clear();
        }

        private static JSONNode Saved(string category)
        {
            JSONNode node;
            if (!saved.TryGetValue(category, out node))
            {
                // A category with nothing saved starts as an empty object.
                string json = PlayerPrefs.GetString(PREFS_KEY + category, "{}");
                node = JSONNode.Parse(json);
                saved[category] = node;
            }
            return node;
        }

        private static JSONNode Find(string category, string key)
        {
            JSONNode value = Saved(category)[key];
            if (value != null)
            {
                return value;
            }
            JSONNode resource;
            if (!resources.TryGetValue(category, out resource))
            {
                string path;
                TextAsset text = resourcePaths.TryGetValue(category, out path) ? Resources.Load<TextAsset>(path) : null;
                resource = text != null ? JSONNode.Parse(text.text) : null;
                // A missing file is cached as null, so it is not looked up again until
                // AddResourceCategory or Reload.
                resources[category] = resource;
            }
            return resource != null ? resource[key] : null;
        }

        private static void Set(string category, string key, string value, bool saveNow)
        {
            // The saved value now shadows any resource value for this key.
            Saved(category)[key] = value;
            unsaved.Add(category);
            if (saveNow)
            {
                // Writes every pending category, not just this one, so earlier changes made with
                // saveNow false are saved here too.
                foreach (string name in unsaved)
                {
                    PlayerPrefs.SetString(PREFS_KEY + name, saved[name].ToString());
                }
                unsaved.Clear();
                PlayerPrefs.Save();
            }
        }

        public static string GetString(string category, string key, string defaultValue)
        {
            JSONNode value = Find(category, key);
            return value != null ? value.Value : defaultValue;
        }

        public static int GetInt(string category, string key, int defaultValue)
        {
            int result;
            // Invariant culture keeps the format independent of the device: "12" gives 12, while
            // "1.5" or "abc" give the default.
            return int.TryParse(GetString(category, key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static float GetFloat(string category, string key, float defaultValue)
        {
            float result;
            return float.TryParse(GetString(category, key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static bool GetBool(string category, string key, bool defaultValue = false)
        {
            string value = GetString(category, key, null);
            // Only "1" and "true" in any case count as true; "0", "yes" and other text are false.
            return value == null ? defaultValue : (value == "1" || value.ToLower() == "true");
        }

        public static JSONNode GetJsonNode(string category, string key)
        {
            return Find(category, key);
        }

        public static void SetString(string category, string key, string value, bool saveNow = true)
        {
            Set(category, key, value, saveNow);
        }

        public static void SetInt(string category, string key, int value, bool saveNow = true)
        {
            // Values are kept as text, so SetInt(…, 5) stores "5" and GetInt reads it back.
            Set(category, key, value.ToString(CultureInfo.InvariantCulture), saveNow);
        }

        public static void SetFloat(string category, string key, float value, bool saveNow)
        {
            // SetFloat has no default for saveNow, so each call decides whether to write now.
            Set(category, key, value.ToString(CultureInfo.InvariantCulture), saveNow);
        }

        public static void SetBool(string category, string key, bool value, bool saveNow = true)
        {
            Set(category, key, value ? "1" : "0", saveNow);
        }
    }
}
