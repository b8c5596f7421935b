// Stand-in for Unity's EventSystem input module: the host's touch-screen commands sent to UI objects.
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class HeadlessPointer
    {
        private static readonly Dictionary<GameObject, GameObject> pressed = new Dictionary<GameObject, GameObject>();

        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = NewData();
            GameObject downTarget;
            bool handled = Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d), out downTarget);
            handled |= Up(go, downTarget, data);
            return handled;
        }

        public static bool Hold(GameObject go)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            GameObject downTarget;
            bool handled = Send<IPointerDownHandler>(go, NewData(), (h, d) => h.OnPointerDown(d), out downTarget);
            pressed[go] = downTarget;
            return handled;
        }

        public static bool Release(GameObject go)
        {
            if (go == null)
            {
                return false;
            }
            GameObject downTarget;
            if (!pressed.TryGetValue(go, out downTarget))
            {
                return false;
            }
            pressed.Remove(go);
            return Up(go, downTarget, NewData());
        }

        /// <summary>
        /// One call presses, begins the drag, moves by the whole offset in a single OnDrag and ends
        /// it, with no drag threshold or initialize-potential-drag event; Unity's input module
        /// sends that event on press and begins a drag only once the pointer moves past its
        /// threshold.
        /// </summary>
        public static bool Drag(GameObject go, float dx, float dy)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return false;
            }
            PointerEventData data = NewData();
            GameObject downTarget = null;
            // A finger held on the object (hold) moves there: no new press, and it lifts with release.
            bool held = pressed.ContainsKey(go);
            if (!held)
            {
                Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d), out downTarget);
            }
            GameObject target = Find<IDragHandler>(go);
            bool handled = target != null;
            if (handled)
            {
                SendTo<IBeginDragHandler>(target, data, (h, d) => h.OnBeginDrag(d));
                data.dragging = true;
                data.delta = new Vector2(dx, dy);
                data.position = data.pressPosition + data.delta;
                handled = SendTo<IDragHandler>(target, data, (h, d) => h.OnDrag(d));
                data.delta = Vector2.zero;
            }
            if (downTarget != null)
            {
                SendTo<IPointerUpHandler>(downTarget, data, (h, d) => h.OnPointerUp(d));
            }
            if (target != null && !held)
            {
                SendTo<IEndDragHandler>(target, data, (h, d) => h.OnEndDrag(d));
            }
            return handled;
        }

        /// <summary>
        /// A real InputField gets onValueChanged for each typed character and onEndEdit when
        /// editing ends; here the whole text is set at once, giving at most one onValueChanged,
        /// then onEndEdit.
        /// </summary>
        public static bool Type(GameObject go, string text)
        {
            InputField field = go != null ? go.GetComponent<InputField>() : null;
            if (field == null || !field.IsActive() || !field.IsInteractable())
            {
                return false;
            }
            field.text = text;
            field.onEndEdit.Invoke(field.text);
            return true;
        }

        public static IEnumerable<string> TappableNames()
        {
            var seen = new HashSet<GameObject>();
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
            {
                bool tappable = mb is Selectable
                    ? mb is Button && Counts(mb)
                    : mb is IPointerClickHandler || mb is IPointerDownHandler || mb is IPointerUpHandler;
                if (tappable && mb.isActiveAndEnabled && seen.Add(mb.gameObject))
                {
                    yield return mb.name;
                }
            }
        }

        private static bool Up(GameObject go, GameObject downTarget, PointerEventData data)
        {
            GameObject upTarget;
            bool handled = downTarget != null
                ? SendTo<IPointerUpHandler>(downTarget, data, (h, d) => h.OnPointerUp(d))
                : Send<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp(d), out upTarget);
            GameObject clickTarget = Find<IPointerClickHandler>(go);
            if (clickTarget != null && (downTarget == null || downTarget == clickTarget))
            {
                handled |= SendTo<IPointerClickHandler>(clickTarget, data, (h, d) => h.OnPointerClick(d));
            }
            return handled;
        }

        /// <summary>
        /// Each event starts and ends at the screen centre with the default left button, not at a
        /// real pointer position.
        /// </summary>
        private static PointerEventData NewData()
        {
            var data = new PointerEventData(null);
            data.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
            data.pressPosition = data.position;
            return data;
        }

        private static bool Counts(Component c)
        {
            return !(c is Selectable s) || s.IsInteractable();
        }

        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            if (go.activeInHierarchy)
            {
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
                    {
                        list.Add(h);
                    }
                }
            }
            return list;
        }

        private static GameObject Find<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static bool Send<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call, out GameObject target) where T : class
        {
            target = Find<T>(go);
            return target != null && SendTo(target, data, call);
        }

        private static bool SendTo<T>(GameObject target, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            bool handled = false;
            foreach (T h in Handlers<T>(target))
            {
                try
                {
                    call(h, data);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
                handled |= Counts(h as Component);
            }
            return handled;
        }
    }
}
