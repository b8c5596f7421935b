/*
 * National leaderboard tab that works like the global tab but reads the scheduled leaderboard
 * named by the national prefix followed by the current locale, so each locale sees its own board.
 * LoadData runs on Show while the scroller is uninitialized, loads expiry and individual reward
 * tiers, fills the player item from the player's own score when one exists, then starts the paged
 * scroller at index 0. Failed requests hide the loading popup and offer a retry from the start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol.JSON;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardNationalController : LeaderboardTabController
    {
        [SerializeField]
        private LeaderboardScoreServiceProvider serviceProvider;
        [SerializeField]
        private LeaderboardScoreScrollerController scrollerController;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Show(Color color)
        {
            base.Show(color);

            if (!scrollerController.Initialized)
            {
                InitNationalController();
            }
        }

        private void InitNationalController()
        {
            StartCoroutine(LoadData());
        }

        private IEnumerator LoadData()
        {
            PopupManager.Instance.ShowLoadingPopup();

            string nationalLeaderboardName = LeaderboardManager.NATIONAL_LEADERBOARD_PREFIX + LocaleHelper.GetLocale();
            var leaderboardFlow = new LeaderboardManager.GetScheduledLeaderboardByNameFlow();
            yield return leaderboardFlow.GetScheduledLeaderboardByName(nationalLeaderboardName);

            if (leaderboardFlow.Error == null)
            {
                LoadExpirationDate(leaderboardFlow.Leaderboard.Expires);
                LoadRewards(leaderboardFlow.Leaderboard.Properties.IndividualRewardTiers);

                var playerScoreFlow = new LeaderboardManager.GetScoreFlow();
                yield return playerScoreFlow.GetScore(leaderboardFlow.Leaderboard.Id, UserDataManager.Instance.ProfileManager.UserProfile.Id);

                if (playerScoreFlow.Error == null)
                {
                    // The player item shows the server-reported rank; a missing score leaves it as
                    // it was.
                    if (playerScoreFlow.ScoreExists)
                    {
                        playerScore.Init(playerScoreFlow.Score.Value.GetValueOrDefault(), playerScoreFlow.Score.Rank.GetValueOrDefault(), UserDataManager.Instance.ProfileManager.UserProfile);
                    }

                    serviceProvider.Init(leaderboardFlow.Leaderboard.Id, false);
                    // Index 0 starts the list at the top; ScrollToPlayer reuses this Init call
                    // with another start index.
                    scrollerController.Init(serviceProvider, 0);

                    canvasGroup.alpha = 1f;

                    PopupManager.Instance.HideLoadingPopup();
                }
                else
                {
                    PopupManager.Instance.HideLoadingPopup();
                    // A failure here also repeats the leaderboard lookup, since
                    // InitNationalController restarts LoadData.
                    PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, playerScoreFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitNationalController);
                }
            }
            else
            {
                PopupManager.Instance.HideLoadingPopup();
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, leaderboardFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitNationalController);
            }
        }

        private void OnEnable()
        {
            playerButton.onClick.AddListener(ScrollToPlayer);
        }

        private void OnDisable()
        {
            playerButton.onClick.RemoveListener(ScrollToPlayer);
        }

        private void ScrollToPlayer()
        {
            if (playerRank.HasValue)
            {
                // Only the playerRank inherited from the tab base is consulted; it is read as a
                // 1-based rank, so rank 1 starts the scroller at index 0.
                scrollerController.Init(serviceProvider, playerRank.Value - 1);
            }
        }
    }
}
