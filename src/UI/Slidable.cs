/*
 * Slides a RectTransform between configured anchored positions with DOTween: SlideIn snaps to
 * fromPosition and tweens to toPosition, SlideOut tweens from wherever it is to outPosition, and
 * Hide snaps back without a tween. Positions can be converted once, relative to the parent canvas
 * height. Each call kills a running tween first, so only one tween is active at a time, and
 * Callback fires once when a tween completes.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace Selrolor.WelnoNex.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slidable : MonoBehaviour
    {

        /// <summary>
        /// One-shot: it is cleared after each completed tween.
        /// </summary>
        public Action Callback { get; set; }

        /// <summary>
        /// When true, fromPosition.y and outPosition.y are offsets measured beyond the canvas's top
        /// or bottom edge.
        /// </summary>
        [SerializeField]
        private bool relativeHidePositions;
        [SerializeField]
        private Vector2 fromPosition;
        [SerializeField]
        private Vector2 toPosition;
        [SerializeField]
        private Vector2 outPosition;
        
        [SerializeField]
        private float slideInDuration = 1.0f;
        [SerializeField]
        private float slideOutDuration = 1.0f;
        [SerializeField]
        private float slideInDelay;
        [SerializeField]
        private float slideOutDelay;

        [SerializeField]
        private Ease slideInEase = Ease.OutSine;
        [SerializeField]
        private Ease slideOutEase = Ease.InSine;

        private bool calculatedPositions = false;

        private Tweener currentTween;

        /// <summary>
        /// For a canvas 1920 high, half is 960, so from y 100 becomes 1060 and -100 becomes -1060;
        /// y 0 takes the else branch and becomes -960. toPosition is never adjusted. Without a
        /// canvas the flag stays false, so the next call tries again.
        /// </summary>
        private void CalculatePositions()
        {
            if (calculatedPositions)
                return;

            if (relativeHidePositions)
            {
                Canvas canvas = GetComponentInParent<Canvas>();

                if (canvas == null)
                {
                    Debug.LogError("MenuSlider must be child of a Canvas");
                    return;
                }

                var height = canvas.GetComponent<RectTransform>().sizeDelta.y*0.5f;

                if(fromPosition.y > 0)
                {
                    fromPosition.y = height + fromPosition.y;
                }
                else
                {
                    fromPosition.y = -height + fromPosition.y;
                }
                
                if(outPosition.y > 0)
                {
                    outPosition.y = height + outPosition.y;
                }
                else
                {
                    outPosition.y = -height + outPosition.y;
                }               
            }

            calculatedPositions = true;
        }

        public void Hide()
        {
            // Kills any running tween so it doesn't keep moving the object after the snap.
            CalculatePositions();
            StopCurrentTween();

            GetComponent<RectTransform>().anchoredPosition = fromPosition; 
        }

        public void SlideIn()
        {
            CalculatePositions();
            StopCurrentTween();

            // Snaps to the start first so every slide-in begins from the same place.
            GetComponent<RectTransform>().anchoredPosition = fromPosition;
            currentTween = GetComponent<RectTransform>().DOAnchorPos(toPosition, slideInDuration).SetEase(slideInEase)
                                                            .SetDelay(slideInDelay).OnComplete(ExecuteCallback);
        }

        /// <summary>
        /// Total seconds until completion; a 0.5 delay plus a 1.0 duration gives 1.5.
        /// </summary>
        public float GetSlideInDuration()
        {
            return slideInDelay + slideInDuration;
        }

        public void SlideOut()
        {
            CalculatePositions();
            StopCurrentTween();

            // Starts from the current position, so an interrupted slide-in slides out from midway.
            currentTween = GetComponent<RectTransform>().DOAnchorPos(outPosition, slideOutDuration).SetEase(slideOutEase)
                                                            .SetDelay(slideOutDelay).OnComplete(ExecuteCallback);
        }

        public float GetSlideOutDuration()
        {
            return slideOutDelay + slideOutDuration;
        }

        private void StopCurrentTween()
        {
            if (currentTween != null && currentTween.IsPlaying())
            {
                currentTween.Kill();
            }
        }

        private void ExecuteCallback()
        {
            if (Callback != null)
            {
                Callback();
            }
            // Cleared after invoking, so a callback that assigns a new Callback has it wiped
            // straight away.
            Callback = null;
        }
    }
}
