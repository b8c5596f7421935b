/*
 * Switches a reward marker between its given and not-given visuals and sets its icon. Any missing
 * reference is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.SagaMap.UI
{
    public class RewardPoint : MonoBehaviour
    {
        [SerializeField] private GameObject givenRewardRoot;
        [SerializeField] private GameObject notGivenRewardRoot;
        [SerializeField] private Image rewardIcon;

        private void Awake()
        {

        }

        public void Setup(bool isRewardGiven, Sprite icon)
        {
            // Each root is set to the opposite state of the other, so when both are assigned
            // exactly one of them is active.
            if (givenRewardRoot)
            {
                givenRewardRoot.SetActive(isRewardGiven);
            }

            if (notGivenRewardRoot)
            {
                notGivenRewardRoot.SetActive(!isRewardGiven);
            }

            if (rewardIcon)
            {
                rewardIcon.sprite = icon;
            }
        }
    }
}
