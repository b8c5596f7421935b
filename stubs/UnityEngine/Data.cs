// Stand-in for the Unity engine PlayerPrefs (a JSON file in the data folder) and JsonUtility (over Newtonsoft.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store store;
        static bool dirty;

        static string FilePath => Path.Combine(Application.DataFolder, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                {
                    // All keys come from one JSON file in the data folder, read on first access.
                    // Unity keeps them in the platform's own storage.
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) ?? new Store() : new Store();
                }
                return store;
            }
        }

        internal static void Reload()
        {
            store = null;
            dirty = false;
        }

        internal static void Flush()
        {
            if (dirty)
            {
                dirty = false;
                // The file is rewritten only when something changed since the last write.
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
            }
        }

        static void Set<T>(Dictionary<string, T> d, string key, T value)
        {
            DeleteKey(key);
            d[key] = value;
            dirty = true;
        }

        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static void SetString(string key, string value) => Set(Data.strings, key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            dirty |= Data.ints.Remove(key) | Data.floats.Remove(key) | Data.strings.Remove(key);
        }

        public static void DeleteAll()
        {
            store = new Store();
            dirty = true;
        }

        public static void Save()
        {
            dirty = true;
            Flush();
        }
    }

    public static class JsonUtility
    {
        class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return HeadlessEngine.SerializedFields(objectType, false)
                    .Where(f => Storable(f.FieldType))
                    .GroupBy(f => f.DeclaringType).Reverse().SelectMany(g => g).Cast<MemberInfo>().ToList();
            }

            static bool Storable(Type t)
            {
                if (t.IsArray)
                {
                    return t.GetArrayRank() == 1 && Storable(t.GetElementType());
                }
                if (t.IsGenericType)
                {
                    return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0]);
                }
                return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType
                    || (t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t));
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract c = base.CreateObjectContract(objectType);
                if (typeof(Object).IsAssignableFrom(objectType))
                {
                    // Here any UnityEngine.Object type, such as a MonoBehaviour, is created
                    // through ScriptableObject.CreateInstance. Unity's FromJson refuses to create
                    // new instances of these types; they can only be filled with
                    // FromJsonOverwrite.
                    c.DefaultCreator = () => ScriptableObject.CreateInstance(objectType);
                }
                return c;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json))
            {
                JsonConvert.PopulateObject(json, objectToOverwrite, settings);
            }
        }
    }
}
