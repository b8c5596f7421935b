/*
 * Draws one heart as a partly filled image. SetHeartNumber takes a quarter count from 0 to 4 and
 * sets the red heart's fill amount from the table, so 3 gives 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    public class HeartUI : MonoBehaviour
    {
        [SerializeField]
        private Image redHeart;

        private readonly float[] fillPercentages = new float[]
        {
            0.0f, 0.25f, 0.50f, 0.75f, 1f
        };

        private void Awake()
        {
        }

        public void SetHeartNumber(int number)
        {
            if (number <= 4)
            {
                if (redHeart)
                {
                    redHeart.fillAmount = fillPercentages[number];
                }
            }
            else
            {
                // Above 4, the fill is left unchanged and only an error is logged.
                Debug.LogErrorFormat("Can't set heart value higher than {0}", 4);
            }
        }
    }
}
