// Stand-in for the Unity engine Instantiate: deep copy of a hierarchy with serialized fields re-pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();

        public static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (original is null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
            {
                if (p.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Object)p.Value, map, 0);
                    if (c is Behaviour b)
                    {
                        ((Behaviour)p.Value).enabled = b.enabled;
                    }
                }
            }
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (pos.HasValue)
            {
                // These are set as local values before parenting, so with a parent they end up
                // relative to it; Unity's Instantiate with position and rotation places the copy
                // in world space.
                t.localPosition = pos.Value;
                t.localRotation = rot.Value;
            }
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            else
            {
                HeadlessEngine.SetInScene(root, true);
            }
            HeadlessEngine.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false);
            map[src] = g;
            map[src.transform] = g.transform;
            g.tag = src.tag;
            g.layer = src.layer;
            if (!src.activeSelf)
            {
                g.SetActive(false);
            }
            Transform st = src.transform;
            Transform dt = g.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            if (st is RectTransform sr && dt is RectTransform dr)
            {
                dr.anchorMin = sr.anchorMin;
                dr.anchorMax = sr.anchorMax;
                dr.sizeDelta = sr.sizeDelta;
                dr.pivot = sr.pivot;
            }
            foreach (Component c in src.comps)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.go = g;
                    g.comps.Add(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in st.children)
            {
                CloneTree(child.go, map).transform.SetParent(dt, false);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in HeadlessEngine.SerializedFields(src.GetType(), true))
            {
                object v = Convert(f.GetValue(src), f.FieldType, map, depth);
                if (v != Skip)
                {
                    f.SetValue(dst, v);
                }
            }
        }

        static object Convert(object v, Type declared, Dictionary<object, object> map, int depth)
        {
            // A null field of a plain [Serializable] class type stays null in the copy, whereas
            // Unity's serializer would give the copy a new default instance.
            if (v == null)
            {
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object m) ? m : o;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string)
            {
                return v;
            }
            if (depth > 7 || declared.IsInterface || declared == typeof(object) || v is Delegate)
            {
                return Skip;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = Convert(a.GetValue(i), t.GetElementType(), map, depth + 1);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                {
                    object e = Convert(x, et, map, depth + 1);
                    copy.Add(e == Skip ? null : e);
                }
                return copy;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable) && t.Namespace != "System")
            {
                object copy;
                try
                {
                    copy = Activator.CreateInstance(t, true);
                }
                catch (MissingMethodException)
                {
                    copy = RuntimeHelpers.GetUninitializedObject(t);
                }
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }
}
