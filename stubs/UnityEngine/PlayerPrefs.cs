// Stand-in for UnityEngine.PlayerPrefs (Unity engine), written from the game's calls: kept in <persistentDataPath>/playerprefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    // Ints are JSON integers, floats JSON numbers with a decimal point, strings strings; a value of another type reads as the default.
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        static string FilePath
        {
            get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void Save()
        {
            string path = FilePath;
            if (path == null)
                return;
            JObject json = new JObject();
            foreach (KeyValuePair<string, object> pair in values)
                json[pair.Key] = new JValue(pair.Value);
            File.WriteAllText(path, json.ToString());
        }

        internal static void Load()
        {
            values.Clear();
            string path = FilePath;
            if (path == null || !File.Exists(path))
                return;
            foreach (JProperty p in JObject.Parse(File.ReadAllText(path)).Properties())
            {
                if (p.Value.Type == JTokenType.Integer)
                    values[p.Name] = (int)(long)p.Value;
                else if (p.Value.Type == JTokenType.Float)
                    values[p.Name] = (float)(double)p.Value;
                else if (p.Value.Type == JTokenType.String)
                    values[p.Name] = (string)p.Value;
            }
        }
    }
}
