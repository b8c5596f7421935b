/*
 * Stats screen. Start fills it once from the current user's profile and achievement manager. It
 * lists up to five recent achievements, shows the stats menu and slides the panel group in. The
 * achievements button swaps to the achievements menu and adds a sub back action, so the back
 * button returns to stats; the base back action slides everything out and then loads the previous
 * scene. The listener added in Start is removed in OnDestroy.
 */
using Selrolor.Belvinia.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class StatsSceneController : MonoBehaviour
    {
        [SerializeField]
        private MenuSlider statsMenu;
        [SerializeField]
        private MenuSlider achievementsMenu;
        [SerializeField]
        private GroupSlider groupSlider;
        [SerializeField]
        private ProfileUI profile;
        [SerializeField]
        private Button achievementsButton;
        [Header("Stats"),SerializeField]
        private TextMeshProUGUI winsInARow;
        [SerializeField]
        private TextMeshProUGUI winRatio;
        [SerializeField]
        private TextMeshProUGUI totalAces;
        [SerializeField]
        private TextMeshProUGUI winningLobes;
        [SerializeField]
        private TextMeshProUGUI winningShorts;
        [SerializeField]
        private TextMeshProUGUI gamesPlayed;
        [SerializeField]
        private TextMeshProUGUI totalSoftCurrencyEarned;
        [SerializeField]
        private TextMeshProUGUI bestRankInTournament;
        [SerializeField]
        private TextMeshProUGUI achievementsCompleted;
        [SerializeField]
        private Transform recentAchievementPrefab;
        [SerializeField]
        private Transform recentAchievements;
        [SerializeField]
        private GameObject pendingAchievements;

        private void Start()
        {
            BackButtonManager.Instance.SetBaseBackAction(this.GoBack);
            WelnoNexProfileData welnoNexProfileData = UserDataManager.Instance.ProfileManager.UserProfile;
            this.winsInARow.text = welnoNexProfileData.WinsInARow.ToString();
            // With no games played the ratio would divide by zero, so a dash is shown. Otherwise
            // the value is rounded down: for example 7 wins in 9 games gives 77.7, shown as "77%".
            if (welnoNexProfileData.GamesPlayed == 0u)
            {
                this.winRatio.text = "-";
            }
            else
            {
                this.winRatio.text = string.Format("{0}%", Mathf.FloorToInt(((float)welnoNexProfileData.GamesWon / (float)welnoNexProfileData.GamesPlayed * 100f)));
            }
            this.totalAces.text = welnoNexProfileData.TotalAces.ToString();
            this.winningLobes.text = welnoNexProfileData.WinningLobes.ToString();
            this.winningShorts.text = welnoNexProfileData.WinningShorts.ToString();
            this.gamesPlayed.text = welnoNexProfileData.GamesPlayed.ToString();
            // "N0" adds group separators and drops decimals according to the current culture, so
            // 1234567 may show as "1,234,567".
            this.totalSoftCurrencyEarned.text = welnoNexProfileData.TotalSoftCurrencyEarned.ToString("N0");
            this.achievementsCompleted.text = string.Format("{0} / {1}", UserDataManager.Instance.AchievementManager.GetCompletedAchievements(), UserDataManager.Instance.AchievementManager.Achievements.Count);
            // Clears any entries left in the container, such as ones placed in the scene, before
            // new ones are added.
            this.DestroyRecentAchievements();
            System.Collections.IList recent = UserDataManager.Instance.ProfileManager.UserProfile.RecentAchievements;
            int count = recent.Count;
            // At most the first five entries of RecentAchievements are shown.
            if (count > 5)
            {
                count = 5;
            }
            // Goes backwards, so entry 4 is added first and entry 0 last, putting entry 0 at the
            // end of the container's child order. For example, with three entries the children are
            // 2, 1, 0.
            for (int i = count - 1; i >= 0; i--)
            {
                Transform transform = UnityEngine.Object.Instantiate<Transform>(this.recentAchievementPrefab);
                transform.SetParent(this.recentAchievements, false);
                WelnoNexAchievement achievement;
                // An entry that is not a string or whose label is unknown still leaves its
                // instance in the container, but Init is never called on it.
                if (UserDataManager.Instance.AchievementManager.TryGetAchievementByLabel(recent[i] as string, out achievement))
                {
                    transform.GetComponent<RecentAchievement>().Init(achievement);
                }
            }
            if (this.statsMenu)
            {
                this.statsMenu.ShowInstantly();
            }
            if (this.achievementsMenu)
            {
                this.achievementsMenu.HideInstantly();
            }
            this.groupSlider.SlideIn(null);
            if (this.achievementsButton)
            {
                this.achievementsButton.onClick.AddListener(this.ShowAchievementsMenu);
            }
            // The indicator follows the achievement manager and not the profile's
            // PendingAchievements flag. The flag is cleared next and the profile header is then
            // refreshed with the changed data.
            this.UpdatePendingState();
            welnoNexProfileData.PendingAchievements = false;
            this.profile.UpdateProfileData(welnoNexProfileData);
        }

        private void DestroyRecentAchievements()
        {
            foreach (Transform transform in this.recentAchievements)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
        }

        private void OnDestroy()
        {
            if (this.achievementsButton)
            {
                this.achievementsButton.onClick.RemoveListener(this.ShowAchievementsMenu);
            }
        }

        /// <summary>
        /// Registers ShowStatsMenu as a sub back action, so pressing back on the achievements menu
        /// returns to stats and does not leave the scene.
        /// </summary>
        private void ShowAchievementsMenu()
        {
            MasterAudioHelper.PlayButtonSound();
            this.statsMenu.Hide(null);
            this.achievementsMenu.Show(null);
            BackButtonManager.Instance.AddSubBackAction(this.ShowStatsMenu, false);
        }

        private void ShowStatsMenu()
        {
            this.achievementsMenu.Hide(null);
            this.statsMenu.Show(null);
            // Rechecked on return, because achievements may have changed while the achievements
            // menu was open.
            this.UpdatePendingState();
        }

        private void UpdatePendingState()
        {
            if (this.pendingAchievements)
            {
                this.pendingAchievements.SetActive((UserDataManager.Instance.AchievementManager.IsAnyAchievementUnlocked()));
            }
        }

        private void GoBack()
        {
            // The previous scene is loaded only once the slide-out finishes, since it is passed as
            // the completion callback.
            this.groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
