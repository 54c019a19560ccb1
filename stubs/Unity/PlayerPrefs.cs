// Stand-in for UnityEngine.PlayerPrefs (engine stand-in, see README): kept in memory, written as JSON to
// <Application.persistentDataPath>/PlayerPrefs.json on Save and when the app quits.
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    Load();
                }
                return s_Values;
            }
        }

        // File shape: { "key": { "int": 3 } | { "float": 0.5 } | { "string": "text" }, ... }
        internal static void Load()
        {
            s_Values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
            {
                return;
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
            {
                foreach (JsonProperty entry in doc.RootElement.EnumerateObject())
                {
                    foreach (JsonProperty typed in entry.Value.EnumerateObject())
                    {
                        if (typed.Name == "int")
                        {
                            s_Values[entry.Name] = typed.Value.GetInt32();
                        }
                        else if (typed.Name == "float")
                        {
                            s_Values[entry.Name] = (float)typed.Value.GetDouble();
                        }
                        else
                        {
                            s_Values[entry.Name] = typed.Value.GetString();
                        }
                    }
                }
            }
        }

        public static void Save()
        {
            Dictionary<string, object> values = Values;
            using (FileStream file = File.Create(FilePath))
            using (Utf8JsonWriter writer = new Utf8JsonWriter(file, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                writer.WriteStartObject();
                foreach (KeyValuePair<string, object> entry in values)
                {
                    writer.WriteStartObject(entry.Key);
                    if (entry.Value is int)
                    {
                        writer.WriteNumber("int", (int)entry.Value);
                    }
                    else if (entry.Value is float)
                    {
                        writer.WriteNumber("float", (double)(float)entry.Value);
                    }
                    else
                    {
                        writer.WriteString("string", (string)entry.Value);
                    }
                    writer.WriteEndObject();
                }
                writer.WriteEndObject();
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? string.Empty;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
        }
    }
}
