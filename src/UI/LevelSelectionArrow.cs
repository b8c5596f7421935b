/*
 * Arrow button that fires OnClick once when pressed, then again every 0.4 seconds while it stays
 * held, and plays a short scale pulse on each fire. Update polls the button's pressed state
 * instead of using onClick.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LevelSelectionArrow : Button
    {
        public System.Action OnClick { get; set; }

        private Tweener tweener;
        private bool holding;
        private float timer;
        private const float REPEAT_CLICK_TIME = 0.4f;

        private void Update()
        {
            if (!interactable)
            {
                return;
            }

            if (holding)
            {
                // Subtracting the interval keeps the cadence steady: holding for 1 second fires at
                // 0, about 0.4 and about 0.8 seconds.
                timer += Time.deltaTime;
                if (timer > REPEAT_CLICK_TIME)
                {
                    timer -= REPEAT_CLICK_TIME;
                    OnArrowClick();
                }
                if (!IsPressed())
                {
                    holding = false;
                }
            }
            else
            {
                if (IsPressed())
                {
                    OnArrowClick();
                    timer = 0;
                    holding = true;
                }
            }

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Resets the hold so a press interrupted by disabling does not resume repeating.
            holding = false;
            timer = 0;
        }

        public void SetInteractable(bool state)
        {
            interactable = state;
        }

        private void OnArrowClick()
        {
            // Completing the running pulse restores the base scale first, so the next pulse does
            // not grow from an already enlarged scale.
            if (tweener != null && tweener.IsPlaying())
            {
                tweener.Complete();
            }

            // Two yoyo loops scale up by 10% over 0.1 s and then back down.
            tweener = transform.DOScale(transform.localScale * 1.1f, 0.1f).SetLoops(2, LoopType.Yoyo);

            if (OnClick != null)
            {
                OnClick();
            }
        }
    }
}
