// Stand-in for the Unity engine GameObject: components, activation, tags, lookups by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool inScene;
        internal bool dontDestroy;
        Transform tr;
        bool selfActive = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool scene)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform unless
            // the object is a UI element.
            tr = new RectTransform();
            tr.go = this;
            comps.Add(tr);
            inScene = scene;
            if (scene)
            {
                HeadlessEngine.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return tr; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any string is accepted as a tag here. Unity throws when the tag is not defined in the
        /// project, and CompareTag logs an error for such a tag.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any value is kept here; Unity only allows layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get { return selfActive && (tr.parent == null || tr.parent.go.activeInHierarchy); }
        }

        internal bool Live
        {
            get { return inScene && !destroyed && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed)
            {
                return;
            }
            selfActive = value;
            HeadlessEngine.RefreshTree(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return tr;
            }
            // Added before what it requires, so two components that require each other are added once.
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type req in rc.types)
                {
                    if (req != null && req != type && GetComponent(req) == null && !req.IsAbstract && !req.IsInterface)
                    {
                        AddComponent(req);
                    }
                }
            }
            if (c is MonoBehaviour mb)
            {
                HeadlessEngine.RefreshBehaviour(mb);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal IEnumerable<Component> Comps(Type type)
        {
            foreach (Component c in comps)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    yield return c;
                }
            }
        }

        public Component GetComponent(Type type)
        {
            return Comps(type).FirstOrDefault();
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component[] GetComponents(Type type)
        {
            return Comps(type).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Comps(typeof(T)).Cast<T>().ToArray();
        }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            yield return this;
            foreach (Transform child in tr.children.ToArray())
            {
                foreach (GameObject g in child.go.Tree(includeInactive))
                {
                    yield return g;
                }
            }
        }

        IEnumerable<GameObject> Ancestors(bool includeInactive)
        {
            for (Transform t = tr; t != null; t = t.parent)
            {
                if (includeInactive || t.go.activeInHierarchy)
                {
                    yield return t.go;
                }
            }
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.Comps(type)).FirstOrDefault();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            object c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)c;
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.Comps(type)).ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.Comps(typeof(T))).Cast<T>().ToArray();
        }

        public Component GetComponentInParent(Type type)
        {
            return Ancestors(false).SelectMany(g => g.Comps(type)).FirstOrDefault();
        }

        public T GetComponentInParent<T>()
        {
            object c = GetComponentInParent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return Ancestors(includeInactive).SelectMany(g => g.Comps(typeof(T))).Cast<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool found = false;
            foreach (Component c in comps.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    // This passes true for every MonoBehaviour, with no SendMessageOptions
                    // argument. The message goes to all of them and the lookup reports whether one
                    // received it. If none did, this logs an error, as Unity does by default.
                    found |= HeadlessEngine.SendMessageTo(c, methodName, value, true);
                }
            }
            if (!found)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, object parameter = null)
        {
            foreach (GameObject g in Tree(false).ToArray())
            {
                foreach (Component c in g.comps.ToArray())
                {
                    if (c is MonoBehaviour && !c.destroyed)
                    {
                        HeadlessEngine.SendMessageTo(c, methodName, parameter, true);
                    }
                }
            }
        }

        public static GameObject Find(string name)
        {
            // A name with a slash is read as a path from an active root object. Only the first
            // segment has to match a root's name; the rest is passed to Transform.Find.
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in HeadlessEngine.roots.ToArray())
                {
                    if (root.name == parts[0] && root.activeInHierarchy)
                    {
                        Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
                        if (t != null && t.go.activeInHierarchy)
                        {
                            return t.go;
                        }
                    }
                }
                return null;
            }
            return HeadlessEngine.AllObjects.FirstOrDefault(g => g.name == name);
        }
    }
}
