/*
 * Plays a five-second camera fly-by that moves and rotates the transform relative to its current
 * local pose, then closes through an optional transition and raises IntroJustFinished.
 * StartMatchIntro must run first to build the sequence; SkipMatchIntro kills a playing sequence
 * and goes straight to the same finishing path, which deactivates the object.
 */
using DG.Tweening;
using Selrolor.WelnoNex.UI;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class MatchIntroCamera : MonoBehaviour
    {
        [SerializeField] private CloseTransition closeTransition;

        [SerializeField] private Vector3 positionMovement;
        [SerializeField] private Vector3 rotationMovement;

        protected Sequence sequence;

        private void Awake()
        {
        }

        public virtual void StartMatchIntro()
        {
            gameObject.SetActive(true);

            sequence = DOTween.Sequence();

            // Both tweens run together for 5 s at linear speed, and SetRelative treats the
            // serialized vectors as offsets from the start, e.g. positionMovement (0,0,10) moves
            // 10 units along local z.
            sequence.Append
            (
                transform.DOLocalMove(positionMovement, 5f)
                    .SetEase(Ease.Linear)
                    .SetRelative()
            );

            sequence.Join
            (
                transform.DOLocalRotate(rotationMovement, 5f, RotateMode.Fast)
                    .SetEase(Ease.Linear)
                    .SetRelative()
            );

            sequence.OnComplete(FinishMatchIntro);
        }

        public void SkipMatchIntro()
        {
            // Killing a DOTween sequence does not fire its OnComplete, so the finish path is
            // called here directly.
            if (sequence != null && sequence.IsPlaying())
            {
                sequence.Kill();
                FinishMatchIntro();
            }
        }

        protected void FinishMatchIntro()
        {
            if (closeTransition)
            {
                closeTransition.DoTransition(OnIntroFinished);
            }
            else
            {
                OnIntroFinished();
            }
        }

        private void OnIntroFinished()
        {
            gameObject.SetActive(false);

            // The null check skips invoking IntroJustFinished when nothing is subscribed.
            if (GameEventsHub.IntroJustFinished != null)
            {
                GameEventsHub.IntroJustFinished();
            }
        }
    }
}
