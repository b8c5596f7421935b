/*
 * Counts the displayed star total up from an initial value to a target value, one star per
 * STAR_TIME seconds. Each step rewrites the "current/max" text and plays a short squash pulse on
 * the star icon. Setup writes the initial text, and it starts the count only when the two values
 * differ.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    /// <summary>
    /// Class for stars panel in saga map.
    /// </summary>
    public class StarsPanel : MonoBehaviour
    {
        const float STAR_TIME = 0.5f; // time of animating single star

        [SerializeField] private TextMeshProUGUI uiTextStarsNum;
        [SerializeField] private RectTransform uiStar;

        private float timer;

        private bool isSetup;

        private int currentDisplayedNum = 0;
        private int targetNum = 0;
        private int maxNum = 0;

        /// <summary>
        /// Sets up stars panel.
        /// </summary>
        public void Setup(int initialStarsNum, int targetStarsNum, int maxStarsNum)
        {
            currentDisplayedNum = initialStarsNum;
            targetNum = targetStarsNum;
            maxNum = maxStarsNum;

            SetStarsText(currentDisplayedNum, maxNum);

            // When the counts are equal, isSetup stays false and Update returns at once, so the
            // text keeps the initial value.
            if (initialStarsNum != targetStarsNum)
            {
                isSetup = true;
            }
        }

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake()
        {
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void Update()
        {
            if (!isSetup)
                return;

            // The first step comes once the timer reaches 0.5 s. Example: initial 1, target 3
            // gives 1/… → 2/… after about 0.5 s → 3/… after about another 0.5 s, and then the
            // count stops.
            if (timer >= STAR_TIME)
            {
                currentDisplayedNum++;
                SetStarsText(currentDisplayedNum, maxNum);

                if (uiStar)
                {
                    var animSequence = DOTween.Sequence();
                    // SetRelative turns the values into offsets. Y scale grows by 0.4 and X scale
                    // shrinks by 0.2. Each tween loops twice in Yoyo mode (forward, then back), so
                    // the star returns to its starting scale: Y after 0.4 s and X after 0.3 s.
                    animSequence.Append(uiStar.DOScaleY(0.4f, 0.2f).SetRelative().SetLoops(2, LoopType.Yoyo));
                    animSequence.Join(uiStar.DOScaleX(-0.2f, 0.15f).SetRelative().SetLoops(2, LoopType.Yoyo));
                }

                if (currentDisplayedNum == targetNum)
                {
                    isSetup = false;
                }
                else
                {
                    // The timer is reset only while steps remain. After the last step, the early
                    // return at the top stops all further work.
                    timer = 0;
                }
            }

            timer += Time.deltaTime;
        }


        private void SetStarsText(int currentNum, int maxNum)
        {
            if (uiTextStarsNum)
            {
                // For example, 3 and 15 give "3/15".
                uiTextStarsNum.text = string.Format("{0}/{1}", currentNum, maxNum);
            }
        }
    }

}
