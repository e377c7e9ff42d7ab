// Stand-in for Unity's UnityEngine.PlayerPrefs: typed key/value settings kept in a JSON file
// (PlayerPrefs.json) under Application.persistentDataPath, read on first use and written by Save
// (and on quit).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static readonly object s_Lock = new object();
        private static Dictionary<string, object> s_Values;
        private static string s_LoadedFrom;

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(key) is int v ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Get(key) is float v ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key) is string v ? v : defaultValue;
        }

        public static bool HasKey(string key)
        {
            lock (s_Lock)
            {
                return Values().ContainsKey(key);
            }
        }

        public static void DeleteKey(string key)
        {
            lock (s_Lock)
            {
                Values().Remove(key);
            }
        }

        public static void Save()
        {
            lock (s_Lock)
            {
                Dictionary<string, object> values = Values();
                var root = new JObject();
                foreach (var pair in values)
                {
                    string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                    root[pair.Key] = new JObject { ["type"] = type, ["value"] = JToken.FromObject(pair.Value) };
                }
                string path = Path.Combine(Application.persistentDataPath, FileName);
                string tmp = path + ".tmp";
                File.WriteAllText(tmp, root.ToString(Formatting.Indented));
                File.Move(tmp, path, true);
            }
        }

        private static void Set(string key, object value)
        {
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }
            lock (s_Lock)
            {
                Values()[key] = value;
            }
        }

        private static object Get(string key)
        {
            if (key == null)
            {
                return null;
            }
            lock (s_Lock)
            {
                return Values().TryGetValue(key, out object value) ? value : null;
            }
        }

        // Loads the file on first use, and again when the persistent folder has changed.
        private static Dictionary<string, object> Values()
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (s_Values != null && s_LoadedFrom == path)
            {
                return s_Values;
            }
            s_Values = new Dictionary<string, object>();
            s_LoadedFrom = path;
            if (!File.Exists(path))
            {
                return s_Values;
            }
            try
            {
                JObject root = JObject.Parse(File.ReadAllText(path));
                foreach (var prop in root.Properties())
                {
                    var entry = prop.Value as JObject;
                    if (entry == null)
                    {
                        continue;
                    }
                    string type = (string)entry["type"];
                    JToken value = entry["value"];
                    if (type == "int")
                    {
                        s_Values[prop.Name] = value.Value<int>();
                    }
                    else if (type == "float")
                    {
                        s_Values[prop.Name] = value.Value<float>();
                    }
                    else
                    {
                        s_Values[prop.Name] = value.Value<string>() ?? string.Empty;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return s_Values;
        }
    }
}
