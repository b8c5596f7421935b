using System;
using DG.Tweening;
using Selrolor.WelnoNex.SagaMap.DataStructures;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    /// <summary>
    /// Class for picture point.
    /// </summary>
    public class PicturePoint : MonoBehaviour
    {
        [SerializeField] private Image uiDottedFrameImage;
        [SerializeField] private CanvasGroup uiUnlockedPictureGroup;
        [SerializeField] private TextMeshProUGUI uiText;
        [SerializeField] private Image uiImage;
        [SerializeField] private Button uiButton;
        
        /// <summary>
        /// Event for any type of click.
        /// </summary>
        public event Action OnClickEvent = delegate {  };

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake()
        {

        }

        /// <summary>
        /// This function is called when the object becomes enabled and active.
        /// </summary>
        private void OnEnable()
        {
            // The listener is added on enable and removed on disable, so toggling the object never
            // stacks duplicate click handlers.
            uiButton.onClick.AddListener(OnClickReaction);
        }

        /// <summary>
        /// This function is called when the behaviour becomes disabled.
        /// </summary>
        private void OnDisable()
        {
            uiButton.onClick.RemoveListener(OnClickReaction);
        }

        /// <summary>
        /// The event starts with an empty delegate, so invoking it with no subscribers does not
        /// throw.
        /// </summary>
        private void OnClickReaction()
        {
            OnClickEvent();
        }

        /// <summary>
        /// Sets up picture point.
        /// </summary>
        public void Setup(PictureStatus currentStatus, PictureStatus targetStatus, Sprite sprite, string titleTextLocalized)
        {
            // Any missing reference aborts the whole setup, so the later truthiness checks on the
            // image and text always pass.
            if (uiDottedFrameImage == null)
            {
                return;
            }

            if (uiUnlockedPictureGroup == null)
            {
                return;
            }
            if (uiText == null)
            {
                return;
            }

            if (uiImage == null)
            {
                return;
            }

            if (uiImage)
            {
                // set up image in both states to start cross-dissolve animation
                uiImage.sprite = sprite;
            }

            if (uiText)
            {
                uiText.text = titleTextLocalized;
            }

            // Only Locked to Unlocked is animated; Unlocked is final, and any other pair is logged
            // as an error and left in the current visual state.
            if (currentStatus == PictureStatus.Locked)
            {
                uiDottedFrameImage.gameObject.SetActive(true);
                uiUnlockedPictureGroup.gameObject.SetActive(false);

                if (targetStatus == currentStatus)
                {
                    // if target state the same as current state, do nothing
                }
                else if (targetStatus == PictureStatus.Unlocked)
                {
                    // The dotted frame pulses up to 1.2 and shrinks to 0.5 over 1.5 s in total
                    // after a 0.5 s delay, then is hidden; the picture stays hidden until this
                    // branch runs.
                    Sequence animSequence = DOTween.Sequence();
                    animSequence.AppendInterval(0.5f);
                    animSequence.Append(uiDottedFrameImage.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.5f));
                    animSequence.Append(uiDottedFrameImage.transform.DOScale(new Vector3(0.5f, 0.5f, 1f), 0.5f));
                    animSequence.OnComplete(() =>
                    {
                        // unlocking = disabling dotted frame and enabling image,
                        // all animations will be played in unlocked state
                        
                        uiDottedFrameImage.gameObject.SetActive(false);
                    });

                    // The picture starts fully transparent at half scale and is enabled at once,
                    // so it fades in over the shrinking frame instead of popping in after it.
                    uiUnlockedPictureGroup.alpha = 0f;
                    uiUnlockedPictureGroup.gameObject.SetActive(true);
                    uiUnlockedPictureGroup.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

                    // Timeline: 0.5 s wait, 0.2 s fade-in, 0.5 s overshoot to 1.3, 0.5 s settle to
                    // 1, so the picture is fully visible 0.7 s in, while the frame is still
                    // scaling up.
                    Sequence imageAwakeSequence = DOTween.Sequence();

                    imageAwakeSequence.AppendInterval(0.5f);
                    imageAwakeSequence.Append(uiUnlockedPictureGroup.DOFade(1f, 0.2f));
                    imageAwakeSequence.Append(uiUnlockedPictureGroup.transform.DOScale(new Vector3(1.3f, 1.3f, 1f), 0.5f));
                        imageAwakeSequence.Append(uiUnlockedPictureGroup.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f));
                }
                else
                {
                    Debug.LogError("Unexpected target status: " + targetStatus);
                }
            }
            else if (currentStatus == PictureStatus.Unlocked)
            {
                uiDottedFrameImage.gameObject.SetActive(false);
                uiUnlockedPictureGroup.gameObject.SetActive(true);

                if (targetStatus == currentStatus)
                {
                    // if target state the same as current state, do nothing
                }
                else
                {
                    Debug.LogError("Unlocked state is supposed to be a FINAL state, but target state is different: " + targetStatus);
                }
            }
            else
            {
                Debug.LogError("Unknown state: " + currentStatus);
            }
        }
    }
}
