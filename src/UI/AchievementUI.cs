/*
 * Renders one achievement row and runs its claim flow. Init stores the achievement, fills the
 * localized texts and icon, and picks one of three looks from State: progress only, progress plus
 * claim button, or claimed. Init must run before the claim button is pressed, because Claim reads
 * the stored achievement. The achievement is marked claimed only when the reward popup reports
 * collection, and only then does the row switch to its claimed look.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using I2.Loc;
using DarkTonic.MasterAudio;
using System.Linq;

namespace Selrolor.WelnoNex.UI
{
    public class AchievementUI : MonoBehaviour
    {
        [SerializeField]
        private Image background;
        [SerializeField]
        private Image icon;
        [SerializeField]
        private TextMeshProUGUI achievementName;
        [SerializeField]
        private TextMeshProUGUI achievementDescription;
        [SerializeField]
        private Slider slider;
        [SerializeField]
        private TextMeshProUGUI progressText;
        [SerializeField]
        private GameObject check;
        [SerializeField]
        private GameObject claimButtonObject;
        [SerializeField]
        private Button claimButton;
        [SerializeField]
        private GameObject locked;

        private static readonly string claimedBackgroundColor = "#03523DFF";
        private static readonly string claimedNameColor = "#F1E518FF";
        private static readonly string claimedDescriptionColor = "#FFFFFFFF";

        private WelnoNexAchievement achievement;

        private static readonly string ACHIEVEMENT_LOCALIZATION_CATEGORY = "Achievements/";

        /// <summary>
        /// The listener is added in Start and removed in OnDestroy, so it stays attached while the
        /// object is only disabled.
        /// </summary>
        private void Start()
        {
            if (claimButton)
            {
                claimButton.onClick.AddListener(Claim);
            }
        }
        private void OnDestroy()
        {
            if (claimButton)
            {
                claimButton.onClick.RemoveListener(Claim);
            }
        }

        public void Init(WelnoNexAchievement achievement)
        {
            this.achievement = achievement;

            // Keys are the category prefix plus the raw Name or Description, e.g. Name "FirstWin"
            // looks up "Achievements/FirstWin".
            achievementName.text = ScriptLocalization.Get(ACHIEVEMENT_LOCALIZATION_CATEGORY + achievement.Name);
            achievementDescription.text = ScriptLocalization.Get(ACHIEVEMENT_LOCALIZATION_CATEGORY + achievement.Description);

            Sprite sprite = achievement.GetAchievementIcon();
            // A null icon leaves the sprite already set on the Image.
            if (sprite != null)
            {
                icon.sprite = sprite;
            }

            if (achievement.State == WelnoNexAchievementState.Uninitiated)
            {
                ShowProgress();
            }
            else if (achievement.State == WelnoNexAchievementState.Unlocked)
            {
                ShowProgress();
                claimButtonObject.SetActive(true);
            }
            else
            {
                // Any state other than Uninitiated and Unlocked gets the claimed look.
                SetClaimedState();
            }
        }

        private void ShowProgress()
        {
            // For non-incremental achievements only the slider is hidden; progressText is not
            // written.
            if (achievement.Incremental)
            {
                progressText.text = string.Format("{0} / {1}", achievement.Progress.ToString(), achievement.Requirement.ToString());
                // maxValue is set before value so the new progress is not clamped against the
                // slider's previous range.
                slider.maxValue = achievement.Requirement.Value;
                slider.value = achievement.Progress;
                slider.gameObject.SetActive(true);
            }
            else
            {
                slider.gameObject.SetActive(false);
            }
        }

        private void SetClaimedState()
        {
            Color color;
            // Each color is applied only when its string parses; a failed parse leaves that
            // element's current color.
            if (ColorUtility.TryParseHtmlString(claimedBackgroundColor, out color))
            {
                background.color = color;
            }
            if (ColorUtility.TryParseHtmlString(claimedNameColor, out color))
            {
                achievementName.color = color;
            }
            if (ColorUtility.TryParseHtmlString(claimedDescriptionColor, out color))
            {
                achievementDescription.color = color;
            }

            claimButtonObject.SetActive(false);
            slider.gameObject.SetActive(false);
            check.SetActive(true);
        }

        private void Claim()
        {
            // Only the first reward entry is offered, and First throws if Reward is empty.
            var firstReward = achievement.Reward.First();
            var reward = new System.Collections.Generic.KeyValuePair<string, uint>(firstReward.ItemLabel, firstReward.Quantity);
            // OnCollectedReward is the popup's callback, so pressing the button alone does not
            // mark the achievement claimed.
            PopupManager.Instance.ShowCollectRewardPopup(reward, ScriptLocalization.ACHIEVEMENTS_CLAIM_MESSAGE, CollectRewardType.LocalAndBelvinia, PopupManager.PopupPriority.Medium, OnCollectedReward);
            MasterAudio.PlaySoundAndForget("ClaimAchievement");
        }

        private void OnCollectedReward()
        {
            achievement.Claim();

            SetClaimedState();
        }
    }
}
