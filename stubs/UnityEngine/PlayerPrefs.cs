// Stand-in for Unity's PlayerPrefs: kept in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _Entries;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, object> Entries
        {
            get
            {
                if (_Entries == null)
                {
                    _Entries = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                        {
                            string kind = pair.Value.GetProperty("t").GetString();
                            JsonElement v = pair.Value.GetProperty("v");
                            _Entries[pair.Key] = kind == "i" ? v.GetInt32() : kind == "f" ? (object)v.GetSingle() : v.GetString();
                        }
                    }
                }
                return _Entries;
            }
        }

        internal static void Reload()
        {
            _Entries = null;
        }

        public static void Save()
        {
            Dictionary<string, object> file = new Dictionary<string, object>();
            foreach (KeyValuePair<string, object> pair in Entries)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                file[pair.Key] = new Dictionary<string, object> { { "t", kind }, { "v", pair.Value } };
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(file));
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Entries.TryGetValue(key, out value) && value is T typed ? typed : defaultValue;
        }

        static void Set(string key, object value)
        {
            Entries[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static bool HasKey(string key)
        {
            return Entries.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Entries.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Entries.Clear();
            Save();
        }
    }
}
