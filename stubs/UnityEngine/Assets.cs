// Stand-in for the Unity engine assets (blank placeholders, no art) and Resources (data from a folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; } = 2;
        public int height { get; protected set; } = 2;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        internal Texture2D() : this(2, 2)
        {
        }

        /// <summary>
        /// Returns true for any non-empty bytes without decoding them, and the size stays
        /// unchanged; Unity decodes the image, resizes the texture and returns false for unreadable
        /// data.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            return data != null && data.Length > 0;
        }

        /// <summary>
        /// Always an empty array; Unity returns the texture encoded as PNG.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D();
        public Rect rect { get; private set; } = new Rect(0f, 0f, 2f, 2f);
        /// <summary>
        /// Kept as passed to Create; Unity's Sprite.pivot reports the pivot in pixels, while Create
        /// takes it normalized.
        /// </summary>
        public Vector2 pivot { get; private set; } = new Vector2(1f, 1f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0])
        {
        }

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;

        public override string ToString() => text;
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml", ".html", ".yaml" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            cache.Clear();
        }

        static string FullPath(string path) => Path.Combine(HeadlessEngine.ResourcesRoot, path.Replace('\\', '/'));

        static string TextFile(string path)
        {
            return textExtensions.Select(e => FullPath(path) + e).FirstOrDefault(File.Exists);
        }

        public static Object Load(string path)
        {
            return Load(path, TextFile(path) != null ? typeof(TextAsset) : typeof(GameObject));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + "|" + path;
            if (cache.TryGetValue(key, out Object hit) && hit)
            {
                return hit;
            }
            Object result = Make(path, type);
            if (!(result is null))
            {
                cache[key] = result;
            }
            return result;
        }

        static Object Make(string path, Type type)
        {
            string leaf = Path.GetFileName(path);
            if (type == typeof(TextAsset))
            {
                string file = TextFile(path);
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = leaf };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = FullPath(path) + ".json";
                return File.Exists(file) ? FromJsonFile(file, type) : null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var template = (GameObject)Load(path, typeof(Prefab));
                if (type == typeof(GameObject) || template.GetComponent(type) != null)
                {
                    return type == typeof(GameObject) ? template : template.GetComponent(type);
                }
                // Unity gives null when the prefab lacks the component; here the component is
                // added to the cached template and returned.
                Component c = template.AddComponent(type);
                HeadlessEngine.FillReferences(c);
                return c;
            }
            if (type == typeof(Prefab))
            {
                string desc = FullPath(path) + ".prefab.json";
                // With no description file, an empty object named after the last path part is
                // returned, not null as in Unity.
                return File.Exists(desc) ? BuildPrefab(JObject.Parse(File.ReadAllText(desc)), null, leaf) : new GameObject(leaf, false);
            }
            if (type.IsAbstract || type == typeof(Object))
            {
                return null;
            }
            // Any other concrete type gets a new blank instance even with no file, where Unity
            // returns null for a missing asset.
            try
            {
                var o = (Object)Activator.CreateInstance(type, true);
                o.name = leaf;
                return o;
            }
            catch (MissingMethodException)
            {
                return null;
            }
        }

        sealed class Prefab : Object
        {
        }

        // A component is a type name, or {"type", "fields"}: fields take plain values ("enabled" too), and for
        // references a child's path or another prefab's name.
        static GameObject BuildPrefab(JObject desc, Transform parent, string name, List<KeyValuePair<Component, JToken>> built = null)
        {
            var g = new GameObject((string)desc["name"] ?? name, false);
            bool top = built == null;
            built = built ?? new List<KeyValuePair<Component, JToken>>();
            if (parent != null)
            {
                g.transform.SetParent(parent, false);
            }
            if (desc["position"] is JArray p)
            {
                g.transform.localPosition = new Vector3((float)p[0], (float)p[1], (float)p[2]);
            }
            if ((bool?)desc["active"] == false)
            {
                g.SetActive(false);
            }
            foreach (JToken child in desc["children"] ?? new JArray())
            {
                BuildPrefab((JObject)child, g.transform, "child", built);
            }
            foreach (JToken c in desc["components"] ?? new JArray())
            {
                string typeName = c is JObject o ? (string)o["type"] : (string)c;
                Type t = HeadlessEngine.FindType(typeName);
                if (t == null)
                {
                    Debug.LogWarning("Prefab component type not found: " + typeName);
                    continue;
                }
                built.Add(new KeyValuePair<Component, JToken>(g.GetComponent(t) ?? g.AddComponent(t), (c as JObject)?["fields"]));
            }
            if (top)
            {
                built.ForEach(b => SetFields(b.Key, b.Value as JObject, g.transform));
                built.ForEach(b => HeadlessEngine.FillReferences(b.Key));
            }
            return g;
        }

        static void SetFields(Component c, JObject fields, Transform root)
        {
            if (fields == null)
            {
                return;
            }
            JsonUtility.FromJsonOverwrite(fields.ToString(), c);
            if (c is Behaviour b && fields["enabled"] != null)
            {
                b.enabled = (bool)fields["enabled"];
            }
            foreach (var f in HeadlessEngine.SerializedFields(c.GetType(), false).Where(f => fields[f.Name] != null))
            {
                Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (!typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                Object[] found = (fields[f.Name] as JArray ?? new JArray(fields[f.Name])).Select(path => root.Find((string)path) ?? Load<GameObject>((string)path).transform)
                    .Select(x => x == null ? null : t == typeof(GameObject) ? x.go : t == typeof(Transform) ? x : (Object)x.GetComponent(t)).ToArray();
                var array = Array.CreateInstance(t, found.Length);
                Array.Copy(found, array, found.Length);
                f.SetValue(c, f.FieldType.IsArray ? array : found[0]);
            }
        }

        static Object FromJsonFile(string file, Type type)
        {
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
            so.name = Path.GetFileNameWithoutExtension(file);
            return so;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return LoadAll(path, typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = FullPath(path);
            if (!Directory.Exists(dir))
            {
                Object single = type == typeof(Object) ? null : Load(path, type);
                return single is null || type.IsAbstract ? new Object[0] : new[] { single };
            }
            // Only files directly in the folder that are ScriptableObject JSON or text files load;
            // other types such as GameObject give an empty array, unlike Unity.
            var files = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal);
            var list = new List<Object>();
            foreach (string f in files)
            {
                string rel = Path.Combine(path, Path.GetFileNameWithoutExtension(f));
                string ext = Path.GetExtension(f);
                if (typeof(ScriptableObject).IsAssignableFrom(type) && ext == ".json")
                {
                    list.Add(Load(rel, type));
                }
                else if ((type == typeof(TextAsset) || type == typeof(Object)) && textExtensions.Contains(ext))
                {
                    list.Add(Load(rel, typeof(TextAsset)));
                }
            }
            return list.Where(o => !(o is null)).ToArray();
        }

        public static ResourceRequest LoadAsync(string path)
        {
            // Loaded at once and already complete on return, while Unity's LoadAsync loads over
            // later frames.
            var r = new ResourceRequest { asset = Load(path) };
            r.Complete();
            return r;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var r = new ResourceRequest { asset = Load<T>(path) };
            r.Complete();
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing and returns an operation that is already complete.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
