// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: calls the listeners a scene gives it for a pointer event.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only two types exist here, valued 0 and 1, while Unity's EventTriggerType has many, with
    /// these two at 5 and 13.
    /// </summary>
    public enum EventTriggerType { Drag, BeginDrag }

    public class EventTrigger : MonoBehaviour, IBeginDragHandler, IDragHandler
    {
        public class TriggerEvent : UnityEvent<PointerEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, PointerEventData data)
        {
            foreach (Entry e in triggers.FindAll(e => e.eventID == id))
            {
                e.callback.Invoke(data);
            }
        }

        public void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);

        public void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
    }
}
