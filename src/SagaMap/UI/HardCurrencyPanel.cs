using TMPro;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    /// <summary>
    /// Class for silver balls HUD.
    /// </summary>
    public class HardCurrencyPanel : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI uiTextBallsNum;
        private const float LERP_SPEED = 1.5f;
        private bool isSetup;
        private uint initialNum;
        /// <summary>
        /// Unsigned counts; a drop from 5 to 2 still eases downward because the lerp works on
        /// floats.
        /// </summary>
        private uint targetNum;
        private float currentNum;
        private float lastVisualNum;

        /// <summary>
        /// Sets up silver balls HUD.
        /// </summary>
        public void Setup(uint initialBallsNum, uint targetBallsNum)
        {
            initialNum = initialBallsNum;
            targetNum = targetBallsNum;
            currentNum = initialNum;

            lastVisualNum = initialNum;

            if (uiTextBallsNum)
            {
                uiTextBallsNum.text = lastVisualNum.ToString();
            }
            
            isSetup = true;
        }

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        private void Awake()
        {
            // do nothing
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        private void Update()
        {
            if (isSetup)
            {
                // Exponential ease: each frame covers 1.5 times deltaTime of the remaining gap, so
                // at 60 fps about 2.5% per frame, slowing as it nears the target.
                currentNum = Mathf.Lerp(currentNum, targetNum, LERP_SPEED * Time.deltaTime);
                // Rounding lets the display reach the target: going from 10 to 20, the value gets
                // within 0.5 of 20 and then shows 20, though the float never equals it.
                var numberToDisplay = Mathf.RoundToInt(currentNum);

                // The text is rebuilt only when the rounded value changes, which avoids a
                // TextMeshPro update every frame.
                if (numberToDisplay != lastVisualNum)
                {
                    if (uiTextBallsNum)
                    {
                        uiTextBallsNum.text = numberToDisplay.ToString();
                    }
                    lastVisualNum = numberToDisplay;
                }
            }
        }
    }
}
