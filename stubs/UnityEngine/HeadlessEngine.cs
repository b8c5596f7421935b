// Stand-in for the Unity engine player loop: a deterministic headless frame driver for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class HeadlessEngine
    {
        public const float FrameStep = 1f / 60f;
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        public static readonly Dictionary<int, string> SceneNames = new Dictionary<int, string>();
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool QuitRequested;

        internal class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float rate;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly HashSet<Type> baseTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };
        static readonly List<KeyValuePair<string, AsyncOperation>> pendingScenes = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly HashSet<AsyncOperation> additive = new HashSet<AsyncOperation>();

        public static IEnumerable<GameObject> AllObjects
        {
            get { return roots.ToArray().SelectMany(r => r.Tree(false)); }
        }

        /// <summary>
        /// Unity's GameObject.Find returns only active objects, but this one can still return an
        /// inactive match. It prefers an active match whose Selectables are all interactable and
        /// falls back to an inactive one when nothing better exists.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Of several objects of one name, the one a person can use: active, with no control switched off.
            return AllObjects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy || g.GetComponents<UI.Selectable>().Any(s => !s.IsInteractable())).FirstOrDefault();
        }

        public static void Reset()
        {
            foreach (GameObject r in roots.ToArray())
            {
                DestroyNow(r);
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingScenes.Clear();
            additive.Clear();
            QuitRequested = false;
            Time.ResetClock();
            Random.InitState(0);
            Input.ResetState();
            Resources.ClearCache();
            Caching.cached.Clear();
            PlayerPrefs.Flush();
            PlayerPrefs.Reload();
            SceneManager.SetActive(new Scene());
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Tick();
            }
        }

        public static void Tick()
        {
            Input.BeginFrame();
            while (pendingScenes.Count > 0)
            {
                KeyValuePair<string, AsyncOperation> p = pendingScenes[0];
                if (p.Value != null && !p.Value.allowSceneActivation)
                {
                    p.Value.progress = 0.9f;
                    break;
                }
                pendingScenes.RemoveAt(0);
                LoadNow(p.Key, p.Value != null && additive.Remove(p.Value));
                p.Value?.Complete();
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.enableSent && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    SendMessageTo(mb, "Start", null, false);
                }
            }
            Each("Update");
            RunCoroutines(false);
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.due <= Time.time + 1e-5f && invokes.Contains(e))
                {
                    if (e.rate < 0f)
                    {
                        invokes.Remove(e);
                    }
                    else
                    {
                        e.due += e.rate;
                    }
                    SendMessageTo(e.owner, e.method, null, false);
                }
            }
            Each("LateUpdate");
            RunCoroutines(true);
            float now = Time.time + 1e-5f;
            List<KeyValuePair<Object, float>> due = destroyQueue.FindAll(d => d.Value <= now);
            destroyQueue.RemoveAll(d => d.Value <= now);
            foreach (KeyValuePair<Object, float> d in due)
            {
                DestroyNow(d.Key);
            }
            PlayerPrefs.Flush();
            Time.Advance();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.enableSent && !mb.destroyed)
                {
                    SendMessageTo(mb, message, null, false);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Advance();
                }
            }
        }

        internal static void RequestScene(string name, AsyncOperation op, bool add)
        {
            if (add)
            {
                additive.Add(op);
            }
            pendingScenes.Add(new KeyValuePair<string, AsyncOperation>(name, op));
        }

        static void LoadNow(string name, bool add)
        {
            int index = SceneNames.Where(p => p.Value == name).Select(p => p.Key).DefaultIfEmpty(-1).First();
            var scene = new Scene(name, index);
            if (!add)
            {
                foreach (GameObject r in roots.ToArray())
                {
                    if (!r.dontDestroy)
                    {
                        DestroyNow(r);
                    }
                }
                SceneManager.SetActive(scene);
            }
            if (SceneBuilders.TryGetValue(name, out Action builder))
            {
                try
                {
                    builder();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
            else
            {
                // A scene name with no registered builder loads here as an empty scene and still
                // raises the loaded event, whereas Unity logs an error and loads nothing for a
                // scene it cannot find.
                Console.WriteLine("Scene " + name + " has no builder; it is empty.");
            }
            SceneManager.RaiseLoaded(scene, add ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }

        public static Component Spawn(Type componentType, string name)
        {
            var g = new GameObject(name);
            g.SetActive(false);
            Component c = g.AddComponent(componentType);
            FillReferences(c);
            g.SetActive(true);
            return c;
        }

        public static T Spawn<T>() where T : Component
        {
            return (T)Spawn(typeof(T), typeof(T).Name);
        }

        /// <summary>
        /// Every null serialized field that can hold an object gets a newly made blank object,
        /// child, component or asset. A component made this way is filled in turn, one level
        /// shallower each time. In Unity an unassigned reference in a scene stays null.
        /// </summary>
        public static void FillReferences(Component c, int depth = 3)
        {
            if (depth <= 0 || c == null)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(c.GetType(), false))
            {
                Type t = f.FieldType;
                if (!(f.GetValue(c) is null))
                {
                    continue;
                }
                object value = SerializedDefault(t);
                Type element = t.IsArray ? t.GetElementType() : null;
                if (element != null && typeof(Object).IsAssignableFrom(element) && !typeof(Component).IsAssignableFrom(element) && element != typeof(GameObject) && !element.IsAbstract)
                {
                    // An array of assets (textures, sprites, clips) holds one blank placeholder.
                    value = Array.CreateInstance(element, 1);
                    ((Array)value).SetValue(MakeBlank(element, f.Name, c.transform, depth), 0);
                }
                if (value != null)
                {
                    f.SetValue(c, value);
                    continue;
                }
                if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract || baseTypes.Contains(t))
                {
                    continue;
                }
                Object blank = MakeBlank(t, f.Name, c.transform, depth);
                if (!(blank is null))
                {
                    f.SetValue(c, blank);
                }
            }
        }

        // A scene file never leaves a serialized string, array, list or serializable class null.
        static object SerializedDefault(Type t)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            bool plainClass = t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
            bool serializable = t.IsSerializable || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
            return plainClass && serializable && !typeof(Delegate).IsAssignableFrom(t) ? Activator.CreateInstance(t) : null;
        }

        static Object MakeBlank(Type t, string name, Transform parent, int depth)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                // A field named ...Prefab points at a prefab asset: a template outside the scene.
                bool asset = name.EndsWith("Prefab");
                Transform existing = asset ? null : parent.Find(name);
                GameObject g = existing != null ? existing.go : new GameObject(name, !asset);
                bool wasActive = g.activeSelf;
                g.SetActive(false);
                if (!asset)
                {
                    g.transform.SetParent(parent, false);
                }
                Object result = g;
                if (typeof(Transform).IsAssignableFrom(t))
                {
                    result = g.transform;
                }
                else if (t != typeof(GameObject))
                {
                    Component c = g.GetComponent(t);
                    if (c == null)
                    {
                        c = g.AddComponent(t);
                        FillReferences(c, depth - 1);
                    }
                    result = c;
                }
                g.SetActive(existing == null || wasActive);
                return result;
            }
            try
            {
                Object o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type, bool withBackingFields)
        {
            Assembly own = typeof(Object).Assembly;
            for (Type t = type; t != null && !baseTypes.Contains(t) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || (withBackingFields && t.Assembly == own && f.Name.EndsWith("k__BackingField")))
                    {
                        yield return f;
                    }
                }
            }
        }

        public static Type FindType(string name)
        {
            Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
            return all.Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? all.SelectMany(a => a.IsDynamic ? Type.EmptyTypes : a.GetExportedTypes()).FirstOrDefault(t => t.Name == name);
        }

        internal static MethodInfo FindMethod(Type type, string name, bool oneParam)
        {
            var key = (type, name, oneParam);
            if (methods.TryGetValue(key, out MethodInfo m))
            {
                return m;
            }
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (oneParam ? 1 : 0));
            }
            methods[key] = m;
            return m;
        }

        internal static bool SendMessageTo(Object target, string name, object value, bool withValue)
        {
            MethodInfo m = withValue ? FindMethod(target.GetType(), name, true) ?? FindMethod(target.GetType(), name, false) : FindMethod(target.GetType(), name, false);
            if (m == null)
            {
                return false;
            }
            try
            {
                // Any message whose method returns an IEnumerator, Update included, is started
                // here as a coroutine. Unity does this only for Start and certain event messages,
                // and reports an error for a coroutine Update.
                object r = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
                if (r is IEnumerator e && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(e);
                }
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
            }
            return true;
        }

        internal static void RefreshTree(GameObject g)
        {
            foreach (Component c in g.comps.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    RefreshBehaviour(mb);
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                RefreshTree(child.go);
            }
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            bool live = !mb.destroyed && mb.go != null && mb.go.Live;
            if (live && !mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                SendMessageTo(mb, "Awake", null, false);
                live = !mb.destroyed && mb.go.Live;
            }
            if (live && mb.enabled && !mb.enableSent)
            {
                mb.enableSent = true;
                SendMessageTo(mb, "OnEnable", null, false);
            }
            else if ((!live || !mb.enabled) && mb.enableSent)
            {
                mb.enableSent = false;
                SendMessageTo(mb, "OnDisable", null, false);
            }
            if (!live)
            {
                StopCoroutines(mb);
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, mb))
                {
                    c.Stop();
                }
            }
        }

        internal static void SetInScene(GameObject g, bool value)
        {
            if (g.transform.parent == null)
            {
                roots.Remove(g);
                if (value)
                {
                    roots.Add(g);
                }
            }
            foreach (GameObject x in g.Tree(true))
            {
                x.inScene = value;
            }
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject g)
            {
                GameObject[] tree = g.Tree(true).ToArray();
                MonoBehaviour[] mbs = tree.SelectMany(x => x.comps).OfType<MonoBehaviour>().ToArray();
                foreach (MonoBehaviour mb in mbs)
                {
                    Disable(mb);
                }
                foreach (MonoBehaviour mb in mbs)
                {
                    Kill(mb);
                }
                if (g.transform.parent != null)
                {
                    g.transform.parent.children.Remove(g.transform);
                }
                roots.Remove(g);
                foreach (GameObject x in tree)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps)
                    {
                        c.destroyed = true;
                    }
                }
            }
            else if (obj is Transform)
            {
                DestroyNow(((Transform)obj).go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    Kill(mb);
                }
                c.go?.comps.Remove(c);
                c.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                SendMessageTo(mb, "OnDisable", null, false);
            }
        }

        static void Kill(MonoBehaviour mb)
        {
            if (mb.awoken)
            {
                SendMessageTo(mb, "OnDestroy", null, false);
            }
            StopCoroutines(mb);
            invokes.RemoveAll(e => ReferenceEquals(e.owner, mb));
            behaviours.RemoveAll(x => ReferenceEquals(x, mb));
        }

        internal static IEnumerable<Component> FindComponents(Type type)
        {
            return AllObjects.SelectMany(g => g.Comps(type));
        }
    }
}
