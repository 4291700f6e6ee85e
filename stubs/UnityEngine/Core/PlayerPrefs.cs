// Stand-in for the Unity engine's PlayerPrefs: typed key/value preferences kept in memory; Save writes
// them to a file in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values start empty on every run and nothing reads the saved file back, unlike Unity,
        /// where preferences set in an earlier run are already there at start.
        /// </summary>
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var value) && value is int stored ? stored : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out var value) && value is float stored ? stored : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var value) && value is string stored ? stored : defaultValue;
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }

        /// <summary>Writes all preferences to PlayerPrefs.json in the persistent data folder.</summary>
        public static void Save()
        {
            var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            File.WriteAllText(path, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        internal static void Reset()
        {
            Values.Clear();
        }
    }
}
