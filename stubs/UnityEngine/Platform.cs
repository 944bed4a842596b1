// Stand-in for the Unity engine (not the engine): the application, log, PlayerPrefs, Resources and JsonUtility, with
// only the members that this project calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The host's to set.</summary>
        public static string version { get; set; }

        /// <summary>The host's to set.</summary>
        public static string identifier { get; set; }

        /// <summary>The host's to set.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// isPlaying is fixed at true here, while in Unity it is false in the editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// <summary>Follows the machine's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string culture = CultureInfo.CurrentUICulture.Name;
                if (culture.StartsWith("zh"))
                {
                    bool traditional = culture.Contains("Hant") || culture.EndsWith("TW") || culture.EndsWith("HK") ||
                                       culture.EndsWith("MO");
                    return traditional ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                return culture.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    /// <summary>Kept in the file PlayerPrefs.json in the folder the program starts in, so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static string s_path = Path.GetFullPath("PlayerPrefs.json");
        private static JsonObject s_prefs = File.Exists(s_path) ? JsonNode.Parse(File.ReadAllText(s_path)).AsObject() : new JsonObject();

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return s_prefs[key] is JsonValue stored && stored.TryGetValue(out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return s_prefs[key] is JsonValue stored && stored.TryGetValue(out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            s_prefs[key] = value;
        }

        public static void DeleteKey(string key)
        {
            s_prefs.Remove(key);
        }

        /// <summary>
        /// Only this call writes the file, so a value that is set but not saved is lost; Unity also
        /// writes its prefs on its own when the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(s_path, s_prefs.ToJsonString());
        }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Loads the asset Resources/{path}.json that the build puts beside the program: an object in JsonUtility's
        /// form. Each call hands back the same object; null when there is no such asset.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!s_loaded.TryGetValue(path, out asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;

                asset = (Object)JsonUtility.FromJson(File.ReadAllText(file), typeof(T));
                s_loaded[path] = asset;
            }
            return asset as T;
        }
    }

    public static class JsonUtility
    {
        /// <summary>Fills public and [SerializeField] fields, nested classes, arrays and enums (as numbers).</summary>
        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        internal static object FromJson(string json, Type type)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;

            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Read(document.RootElement, type);
            }
        }

        private static object Read(JsonElement value, Type type)
        {
            if (value.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return value.GetString();
            if (type == typeof(bool)) return value.GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, value.GetInt64());
            if (type.IsPrimitive) return Convert.ChangeType(value.GetDouble(), type);
            if (type.IsArray)
            {
                object[] items = value.EnumerateArray().Select(item => Read(item, type.GetElementType())).ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }

            // Any class is filled here, whether or not it is marked [Serializable]; Unity's
            // JsonUtility leaves fields of class types without that mark unfilled.
            object target = Activator.CreateInstance(type, true);
            for (Type declaring = type; declaring != null; declaring = declaring.BaseType)
            {
                foreach (FieldInfo field in declaring.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                                BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    JsonElement fieldValue;
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) &&
                        value.TryGetProperty(field.Name, out fieldValue))
                    {
                        field.SetValue(target, Read(fieldValue, field.FieldType));
                    }
                }
            }
            return target;
        }
    }
}
