// Stand-in for Unity's UnityEngine.UI.ScrollRect: drags move the content; inertia slows it frame by frame.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public bool inertia = true;
        public float decelerationRate = 0.135f;

        private Vector2 m_Velocity;
        private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);
        private bool dragging;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            // Only stored and clamped; unlike Unity, setting it does not move the content, and
            // moving the content does not change it.
            set { m_NormalizedPosition.y = Mathf.Clamp01(value); }
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive())
            {
                m_Velocity = Vector2.zero;
                dragging = true;
            }
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive())
            {
                return;
            }
            Vector2 delta = new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
            Move(delta);
            float dt = Time.unscaledDeltaTime > 0f ? Time.unscaledDeltaTime : 1f / 60f;
            m_Velocity = delta / dt;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                dragging = false;
            }
        }

        protected virtual void LateUpdate()
        {
            if (dragging || m_Velocity == Vector2.zero)
            {
                return;
            }
            if (!inertia)
            {
                m_Velocity = Vector2.zero;
                return;
            }
            float dt = Time.unscaledDeltaTime;
            m_Velocity *= Mathf.Pow(decelerationRate, dt);
            // Unity zeroes each axis separately once its speed falls below 1; here the whole
            // velocity stops once its magnitude drops below 1.
            if (m_Velocity.magnitude < 1f)
            {
                m_Velocity = Vector2.zero;
            }
            Move(m_Velocity * dt);
        }

        private void Move(Vector2 delta)
        {
            if (content != null)
            {
                content.anchoredPosition += delta;
            }
        }
    }
}
