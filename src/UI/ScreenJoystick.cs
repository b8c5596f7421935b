using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// On-screen joystick of the match. Values lie in the x/z plane: screen right is +x, screen up
    /// is +z, and a drag of one radius gives 1. The unclamped value keeps drags beyond the radius,
    /// the clamped one is at most 1 long. Both keep their last value after release.
    /// </summary>
    public class ScreenJoystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        [SerializeField]
        private float radius = 100f;

        private Vector2 pressPosition;

        public event Action OnTouch;
        public event Action<Vector3> OnValueChanged;
        public event Action OnRelease;

        public bool IsPressed { get; private set; }
        public Vector3 LastClampedValue { get; private set; }
        public Vector3 LastUnclampedValue { get; private set; }

        public void OnPointerDown(PointerEventData eventData)
        {
            pressPosition = eventData.position;
            LastClampedValue = Vector3.zero;
            LastUnclampedValue = Vector3.zero;
            IsPressed = true;
            if (OnTouch != null)
            {
                OnTouch();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 delta = (eventData.position - pressPosition) / radius;
            LastUnclampedValue = new Vector3(delta.x, 0f, delta.y);
            LastClampedValue = LastUnclampedValue.magnitude > 1f ? LastUnclampedValue.normalized : LastUnclampedValue;
            if (OnValueChanged != null)
            {
                OnValueChanged(LastClampedValue);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            IsPressed = false;
            if (OnRelease != null)
            {
                OnRelease();
            }
        }

        private void OnDisable()
        {
            IsPressed = false;
        }
    }
}
