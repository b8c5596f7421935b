using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// Aiming sight laid on the court. It points from where it is shown toward the net (z = 0),
    /// turned left or right by the joystick aim; ArrowDirection is that world direction.
    /// </summary>
    public class WorldSpaceSight : MonoBehaviour
    {
        [SerializeField]
        private float maxAimAngle = 25f;

        private bool isVisible;
        private float baseYaw;
        private float aim;

        public Vector3 ArrowDirection
        {
            get { return Quaternion.Euler(0f, baseYaw + aim * maxAimAngle, 0f) * Vector3.forward; }
        }

        /// <summary>
        /// Offsets move the sight sideways and toward the net from pos; range scales it.
        /// </summary>
        public void Show(Vector3 pos, float range, float horizontalOffset, float verticalOffset)
        {
            baseYaw = pos.z > 0f ? 180f : 0f;
            aim = 0f;
            Quaternion rotation = Quaternion.Euler(0f, baseYaw, 0f);
            transform.position = pos + rotation * new Vector3(horizontalOffset, 0f, verticalOffset);
            transform.rotation = rotation;
            transform.localScale = Vector3.one * range;
            isVisible = true;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// x runs from -1 (full left) to 1 (full right), as the player sees the court.
        /// </summary>
        public void SetLeftRightAim(float x)
        {
            aim = Mathf.Clamp(x, -1f, 1f);
            transform.rotation = Quaternion.Euler(0f, baseYaw + aim * maxAimAngle, 0f);
        }

        public void Hide()
        {
            isVisible = false;
            gameObject.SetActive(false);
        }

        public bool IsVisible()
        {
            return isVisible;
        }
    }
}
