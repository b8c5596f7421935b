/*
 * Shows an unsigned currency amount that counts up over about one second when raised, while a
 * looping bob tween shakes the text. Lowering the value or an instant request snaps the text at
 * once. Update advances the count; both paths stop the loop by clearing the tween's restart
 * callback.
 */
using UnityEngine;
using TMPro;
using DarkTonic.MasterAudio;
using DG.Tweening;

namespace Selrolor.WelnoNex.UI
{
    public class AnimatedCurrencyText : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI text;

        private uint currentValue;
        private uint targetValue;
        private uint difference;
        private bool updating = false;
        private float accumulatedDelta = 0;

        private const float ANIMATION_TIME = 1.0f;
        private float animationTimeFraction;

        private Sequence tweenSequence;

        private void Start()
        {
            animationTimeFraction = 1.0f;
        }

        private void Update()
        {
            if (updating && currentValue < targetValue)
            {
                // Accumulates difference per second, e.g. a rise of 500 at 60 fps adds about 8.33
                // per frame; 8 is added, and the fraction is discarded by the reset below.
                accumulatedDelta += difference * Time.deltaTime * animationTimeFraction;
                if (accumulatedDelta > 1.0f)
                {
                    currentValue += (uint)accumulatedDelta;
                    if (currentValue >= targetValue)
                    {
                        currentValue = targetValue;
                        updating = false;
                        // Clearing the restart callback and enabling auto-kill lets the sequence
                        // finish its current pass and be discarded.
                        tweenSequence.OnComplete(null);
                        tweenSequence.SetAutoKill(true);
                    }
                    accumulatedDelta = 0;
                }
                UpdateText();
            }
        }

        public void SetValue(uint value, bool instantly)
        {
            // The count never animates downward; lower values jump straight to the target.
            if (instantly || value <= currentValue)
            {
                currentValue = value;
                targetValue = value;
                if (updating)
                {
                    updating = false;
                    accumulatedDelta = 0;
                    tweenSequence.OnComplete(null);
                    tweenSequence.SetAutoKill(true);
                }
                UpdateText();
            }
            else
            {
                MasterAudio.PlaySoundAndForget("CurrencyIncrease_Start");

                updating = true;
                targetValue = value;
                // difference is recomputed from the partly advanced currentValue when the value is
                // raised mid-count.
                difference = targetValue - currentValue;

                AnimateTween();
            }
        }

        private void UpdateText()
        {
            text.text = currentValue.ToString("N0");
        }

        private void AnimateTween()
        {
            // Keeps the running sequence instead of building a second one.
            if (tweenSequence != null && tweenSequence.IsPlaying())
            {
                return;
            }

            tweenSequence = DOTween.Sequence();

            // Up 2, down 4, up 2 brings the text back to its start after 0.4 seconds.
            tweenSequence.Append(transform.DOLocalMoveY(2f, 0.1f).SetRelative().SetEase(Ease.Linear));
            tweenSequence.Append(transform.DOLocalMoveY(-4f, 0.2f).SetRelative().SetEase(Ease.Linear));
            tweenSequence.Append(transform.DOLocalMoveY(2f, 0.1f).SetRelative().SetEase(Ease.Linear));


            tweenSequence.SetAutoKill(false);

            tweenSequence.OnComplete(()=> { tweenSequence.Restart(); });
        }
    }
}
