// Stand-in for Unity's PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath, written on each Set.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Unity also offers float prefs, Save and DeleteKey; this stub keeps only int and string
    /// values.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> sPrefs;
        private static string sPath;

        // Read on first use, and again when the data folder changes.
        private static Dictionary<string, object> Prefs()
        {
            string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (sPath == path) return sPrefs;
            sPath = path;
            sPrefs = new Dictionary<string, object>();
            if (File.Exists(path))
                foreach (JsonProperty p in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                    sPrefs[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
            return sPrefs;
        }

        private static void Set(string key, object value)
        {
            Prefs()[key] = value;
            File.WriteAllText(sPath, JsonSerializer.Serialize(sPrefs));
        }

        public static int GetInt(string key, int defaultValue) => Prefs().TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key, string defaultValue) => Prefs().TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Prefs().ContainsKey(key);
    }
}
