/*
 * Fills one row of the leaderboard rewards list from a RewardConfiguration. It shows the rank
 * range, the amount of the first reward item and that item's currency icon.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardRewardItem : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI rank;
        [SerializeField] private TextMeshProUGUI amount;
        [SerializeField] private Image currencyIcon;
        [SerializeField] private Image header;

        void Awake()
        {
        }

        public void Init(RewardConfiguration reward, Color headerColor)
        {
            uint start = reward.RankRangeStart;
            uint end = reward.RankRangeEnd;
            var itemsCollection = reward.Rewards;

            // A range such as 4 to 10 shows as "4-10". When end is not greater than start, only
            // the start rank is shown, for example "1".
            if (end > start)
            {
                rank.text = string.Format("{0}-{1}", start, end);
            }
            else
            {
                rank.text = start.ToString();
            }

            if (itemsCollection.Count > 1)
            {
                Debug.LogError("There should be only one item per reward");
            }

            // Only the first pair is displayed, and any extra items are only logged above.
            // Enumerable.First throws if the collection is empty.
            var itemPair = itemsCollection.First();

            // The value is converted to int and formatted with group separators, so 25000 shows as
            // "25,000" in an English culture.
            amount.text = Convert.ToInt32(itemPair.Value).ToString("N0");

            Sprite coinIcon;
            CurrencyHelper.GetCurrencyIcon(itemPair.Key, CurrencyHelper.CurrencyIconSize.Small, out coinIcon);
            currencyIcon.sprite = coinIcon;
        }
    }
}
