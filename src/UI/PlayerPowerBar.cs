/*
 * Keeps a value that runs between 0 and 1 while the bar is shown. Show turns the bar on, and can
 * reset it first. Update moves the value each frame and turns it around at either end. Hide stops
 * it, but CurrentValue can still be read afterwards.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// Power meter shown while the player aims: the value runs up and down between 0 and 1 at
    /// fillSpeed times the speed factor the joystick sets.
    /// </summary>
    public class PlayerPowerBar : MonoBehaviour
    {
        [SerializeField]
        private float fillSpeed = 1f;

        private bool isVisible;
        private float speedFactor = 1f;
        private float direction = 1f;

        public float CurrentValue { get; private set; }

        /// <summary>
        /// Without restart, the value, its direction and the speed factor carry on from where Hide
        /// left them.
        /// </summary>
        public void Show(bool restart)
        {
            if (restart)
            {
                CurrentValue = 0f;
                direction = 1f;
                speedFactor = 1f;
            }
            isVisible = true;
            gameObject.SetActive(true);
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

        public void SetSpeedFactor(float factor)
        {
            speedFactor = factor;
        }

        private void Update()
        {
            if (!isVisible)
            {
                return;
            }
            // With fillSpeed 1, factor 1 and 60 frames a second, one sweep from 0 to 1 takes 1
            // second and a full round trip takes 2. A step that overshoots either end is clamped
            // back onto it.
            CurrentValue += direction * fillSpeed * speedFactor * Time.deltaTime;
            if (CurrentValue >= 1f)
            {
                CurrentValue = 1f;
                direction = -1f;
            }
            else if (CurrentValue <= 0f)
            {
                CurrentValue = 0f;
                direction = 1f;
            }
        }
    }
}
