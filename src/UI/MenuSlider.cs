/*
 * Slides a UI panel along one local axis with DOTween: Show activates the object and tweens it to
 * showPosition, Hide tweens it to hidePosition and deactivates it on completion, and the Instantly
 * variants jump without animation. hidePosition is entered as an offset beyond the parent canvas
 * edge and converted once, on the first hide, into a local coordinate. Each new slide kills any
 * running one before it starts.
 */
using DG.Tweening;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class MenuSlider : MonoBehaviour
    {
        private enum SlideDirection
        {
            Horizontal,
            Vertical
        }

        [SerializeField]
        private SlideDirection direction;

        /// <summary>
        /// Local X or Y coordinate, per direction, used as entered.
        /// </summary>
        [SerializeField]
        private float showPosition;

        /// <summary>
        /// An offset past the canvas edge until CalculatePositions turns it into a local
        /// coordinate; its sign picks which edge.
        /// </summary>
        [SerializeField]
        private float hidePosition;

        private bool convertedToRelativePosition;

        private Tweener currentTween;

        private bool calculatedPositions;

        private const float SLIDE_ANIMATION_TIME = 0.25f;

        /// <summary>
        /// Adds half the canvas size along the axis, keeping the sign: with a canvas width of 1080,
        /// 50 becomes 590 and -50 becomes -590, while zero takes the negative branch and becomes
        /// -540. The flag limits this to one conversion, since a second pass would push the panel
        /// further out each time. With no canvas found the flag stays false and the raw value is
        /// used.
        /// </summary>
        private void CalculatePositions()
        {
            if (calculatedPositions)
            {
                return;
            }
            var canvas = GetComponentInParent<Canvas>();
            if (canvas == null)
            {
                Debug.LogError("MenuSlider must be child of a Canvas");
                return;
            }
            if (direction == SlideDirection.Horizontal)
            {
                var position = canvas.GetComponent<RectTransform>().sizeDelta.x * .5f;
                if (hidePosition > 0)
                {
                    hidePosition = position + hidePosition;
                }
                else
                {
                    hidePosition = -position + hidePosition;
                }
            }
            else
            {
                var position = canvas.GetComponent<RectTransform>().sizeDelta.y * .5f;
                if (hidePosition > 0)
                {
                    hidePosition = position + hidePosition;
                }
                else
                {
                    hidePosition = -position + hidePosition;
                }
            }
            calculatedPositions = true;
        }

        /// <summary>
        /// showPosition needs no conversion, so CalculatePositions is not called; the position is
        /// set before activation so the panel does not appear at its old spot.
        /// </summary>
        public void ShowInstantly()
        {
            SetPosition(showPosition);
            gameObject.SetActive(true);
        }

        public void Show(System.Action callback = null)
        {
            // Activated before the tween so the slide is visible; this also undoes the
            // deactivation a completed Hide left behind.
            gameObject.SetActive(true);
            MasterAudioHelper.PlayScreenTransitionSound();
            CompleteIfTweening();
            if (direction == SlideDirection.Horizontal)
            {
                currentTween = transform.DOLocalMoveX(showPosition, SLIDE_ANIMATION_TIME).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    TriggerCallback(callback);
                });
            }
            else
            {
                currentTween = transform.DOLocalMoveY(showPosition, SLIDE_ANIMATION_TIME).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    TriggerCallback(callback);
                });
            }
        }

        public void HideInstantly()
        {
            CalculatePositions();
            SetPosition(hidePosition);
            gameObject.SetActive(false);
        }

        public void Hide(System.Action callback = null)
        {
            MasterAudioHelper.PlayScreenTransitionSound();
            CalculatePositions();
            CompleteIfTweening();
            if (direction == SlideDirection.Horizontal)
            {
                currentTween = transform.DOLocalMoveX(hidePosition, SLIDE_ANIMATION_TIME).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    TriggerCallback(callback);
                });
            }
            else
            {
                currentTween = transform.DOLocalMoveY(hidePosition, SLIDE_ANIMATION_TIME).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    TriggerCallback(callback);
                });
            }
        }

        private void TriggerCallback(System.Action callback)
        {
            if (callback != null)
            {
                callback();
            }
        }

        private void SetPosition(float position)
        {
            if (direction == SlideDirection.Horizontal)
            {
                transform.localPosition = new Vector3(position, transform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, position, transform.localPosition.z);
            }
        }

        /// <summary>
        /// Kill without completing means the old tween's OnComplete never runs, so a Hide
        /// interrupted by Show does not deactivate the panel or fire its callback afterwards.
        /// </summary>
        private void CompleteIfTweening()
        {
            if (currentTween != null && currentTween.IsPlaying())
            {
                currentTween.Kill();
            }
        }
    }
}
