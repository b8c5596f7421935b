/*
 * Shows a credits panel that scrolls upward by itself after a short pause and gives way to the
 * player's own scrolling. Update runs a small state machine: while the player is scrolling it
 * waits for the scroll velocity to reach zero, then pauses for WAITING_TIME before the automatic
 * drift resumes. Show fades the panel in and registers Hide as a back action; Hide fades it out
 * and deactivates the object once the fade completes.
 */
using Selrolor.Belvinia.Entities;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
    public class CreditsController : MonoBehaviour
    {
        [SerializeField] CanvasGroup canvasGroup;
        [SerializeField] ScrollRect scrollRect;
        [SerializeField] Transform content;

        bool manuallyScrolling;
        bool waiting = true;
        float waitTimer;

        const float WAITING_TIME = 1.0f;
        const float SCROLLING_SPEED = 50.0f;

        void Update()
        {
            if (manuallyScrolling)
            {
                if (scrollRect.velocity == Vector2.zero)
                {
                    manuallyScrolling = false;
                    waiting = true;
                    waitTimer = 0;
                }
            }
            else if (waiting)
            {
                waitTimer += Time.deltaTime;

                if (waitTimer >= WAITING_TIME)
                {
                    waiting = false;
                }
            }
            else if (scrollRect.velocity != Vector2.zero)
            {
                manuallyScrolling = true;
            }
            else
            {
                // At 50 units per second, one frame at 60 fps moves the content by about 0.83
                // units.
                content.Translate(0, SCROLLING_SPEED * Time.deltaTime, 0);
            }
        }

        public void Initialize()
        {
            this.gameObject.SetActive(false);
            canvasGroup.alpha = 0;
        }

        public void Show()
        {
            StartWaiting();
            gameObject.SetActive(true);
            canvasGroup.DOFade(1.0f, 0.25f);

            BackButtonManager.Instance.AddSubBackAction(Hide);
        }

        public void Hide()
        {
            canvasGroup.DOFade(0.0f, 0.25f).OnComplete(CompleteHide);
        }

        void CompleteHide()
        {
            gameObject.SetActive(false);
        }

        void StartWaiting()
        {
            waiting = true;
            waitTimer = 0.0f;
        }
    }
}
