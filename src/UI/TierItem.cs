/*
 * Shows one league tier: its localized name, its rating range through the MIN and MAX localization
 * parameters, the first reward's currency icon and amount, and initials taken from the localized
 * name. The tier icon and the highlight glow are set separately through SetTierIcon and
 * EnableGlow.
 */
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
    public class TierItem : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI tierName;
        [SerializeField] private LocalizationParamsManager tierLevelParams;
        [SerializeField] private Image rewardIcon;
        [SerializeField] private TextMeshProUGUI rewardAmount;
        [SerializeField] private Image tierIcon;
        [SerializeField] private TextMeshProUGUI initials;
        [SerializeField] private GameObject glow;

        public void Init(Selrolor.Belvinia.Entities.League tier)
        {
            // tier.Name is used as the localization term. The translated text also feeds the
            // initials below.
            var tierNameLoc = ScriptLocalization.Get(tier.Name);
            tierName.text = tierNameLoc;
            tierLevelParams.SetParameterValue("MIN", tier.MinRating.ToString(), true);
            tierLevelParams.SetParameterValue("MAX", tier.MaxRating.ToString(), true);

            // Only the first item of the first reward is shown. Missing rewards are logged and
            // leave the reward icon and amount as they were.
            if (tier.Rewards.Count > 0)
            {
                var reward = tier.Rewards.First();

                if (reward.Rewards.Count > 0)
                {
                    var itemPair = reward.Rewards.First();

                    Sprite icon;
                    CurrencyHelper.GetCurrencyIcon(itemPair.Key, CurrencyHelper.CurrencyIconSize.Tiny, out icon);
                    // A missing currency icon keeps the sprite the row already had.
                    if (icon != null)
                    {
                        rewardIcon.sprite = icon;
                    }

                    rewardAmount.text = itemPair.Value.ToString("N0");
                }
                else
                {
                    Debug.LogError("Rewards not configured properly for tier " + tier.Name);
                }
            }
            else
            {
                Debug.LogError("Rewards not configured for tier " + tier.Name);
            }

            if (!string.IsNullOrEmpty(tierNameLoc))
            {
                // Splits on spaces and hyphens and keeps the first character of each part,
                // skipping the empty parts that repeated separators create. For example, "Gold
                // League - II" gives "GLI".
                var nameSplit = tierNameLoc.Split(new char[] {' ', '-'});

                var tierInitial = string.Empty;
                foreach (var s in nameSplit)
                {
                    if (s.Length > 0)
                    {
                        tierInitial += s[0];
                    }
                }

                // An empty localized name leaves the initials text unchanged.
                initials.text = tierInitial;
            }
        }

        public void SetTierIcon(Sprite sprite)
        {
            tierIcon.sprite = sprite;
        }

        public void EnableGlow()
        {
            glow.SetActive(true);
        }
    }
}
