/*
 * Card that flips between a front face and a back face. It turns edge-on around the Y axis, swaps
 * which face is active at that midpoint, then turns back. Interaction through the card's
 * CanvasGroup is blocked until the flip sequence completes, and FlipBack returns the card toward
 * its front.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LevelSelectionCard : MonoBehaviour
    {
        [SerializeField] private GameObject front;
        [SerializeField] private GameObject back;

        [SerializeField] protected Button flipButton;

        private CanvasGroup canvasGroup;

        private const float flipTime = 0.15f;
        private bool flipped = false;
        private bool flipping = false;

        private Sequence flipSequence;

        /// <summary>
        /// Requires a CanvasGroup on the same object; the card starts front-side up.
        /// </summary>
        protected virtual void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();

            front.SetActive(true);
            back.SetActive(false);

            flipButton.onClick.AddListener(OnFlipClick);
        }

        /// <summary>
        /// Empty hook for subclasses.
        /// </summary>
        public virtual void OnScrollFocus(bool state)
        {
        }

        public void FlipBack()
        {
            if (flipped)
            {
                OnFlipClick();
            }
            else if (flipping)
            {
                // A flip in progress is forced to its end before another flip starts.
                flipSequence.Complete();
                OnFlipClick();
            }
        }

        protected void OnFlipClick()
        {
            MasterAudioHelper.PlayButtonSound();
            if (flipping)
            {
                flipping = false;
            }
            flipping = true;
            canvasGroup.interactable = false;

            flipSequence = DOTween.Sequence();
            // Each half takes 0.15 s, so a full flip lasts 0.3 s; the face swap runs while the
            // card is edge-on and unseen.
            flipSequence.Append(transform.DOLocalRotate(new Vector3(0, 90, 0), flipTime).SetEase(Ease.InSine).OnComplete(SwitchContent));
            flipSequence.Append(transform.DOLocalRotate(Vector3.zero, flipTime).SetEase(Ease.OutSine));
            flipSequence.OnComplete(() =>
            {
                // flipped changes only here, at the very end, so SwitchContent sees the value from
                // before the flip: an unflipped card shows its back.
                flipped = !flipped;
                flipping = false;
                canvasGroup.interactable = true;
            });
        }

        private void SwitchContent()
        {
            back.SetActive(!flipped);
            front.SetActive(flipped);
        }
    }
}
