/*
 * Global leaderboard tab that pages its scores through a service provider and scroller instead of
 * building rows itself. On Show, if the scroller is not yet initialized, LoadData fetches the
 * global scheduled leaderboard for its expiry and individual reward tiers, then the player's own
 * score, and finally points the provider at the leaderboard and starts the scroller at index 0.
 * Any request failure hides the loading popup and offers a retry that restarts the whole load.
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
	public class LeaderboardGlobalController : LeaderboardTabController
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
    
			// The scroller's own flag gates reloading, so a failed load leaves it false and the
			// next Show tries again.
			if (!scrollerController.Initialized)
			{
				InitGlobalController();
			}
		}

		private void InitGlobalController()
		{
			StartCoroutine(LoadData());
		}

		private IEnumerator LoadData()
		{
			PopupManager.Instance.ShowLoadingPopup();

            var leaderboardFlow = new LeaderboardManager.GetScheduledLeaderboardByNameFlow();
			yield return leaderboardFlow.GetScheduledLeaderboardByName(LeaderboardManager.GLOBAL_LEADERBOARD_NAME);

			if (leaderboardFlow.Error == null)
			{
                LoadExpirationDate(leaderboardFlow.Leaderboard.Expires);
                LoadRewards(leaderboardFlow.Leaderboard.Properties.IndividualRewardTiers);

                var playerScoreFlow = new LeaderboardManager.GetScoreFlow();
                yield return playerScoreFlow.GetScore(leaderboardFlow.Leaderboard.Id, UserDataManager.Instance.ProfileManager.UserProfile.Id);

                if (playerScoreFlow.Error == null)
                {
                    // A player with no score keeps the current player item, and playerRank keeps
                    // its previous value.
                    if (playerScoreFlow.ScoreExists)
                    {
                        playerScore.Init(playerScoreFlow.Score.Value.GetValueOrDefault(), playerScoreFlow.Score.Rank.GetValueOrDefault(), UserDataManager.Instance.ProfileManager.UserProfile);
                        playerRank = playerScoreFlow.Score.Rank;
                    }

                    serviceProvider.Init(leaderboardFlow.Leaderboard.Id, false);
                    scrollerController.Init(serviceProvider, 0);

                    canvasGroup.alpha = 1f;

                    PopupManager.Instance.HideLoadingPopup();
                }
                else
                {
                    PopupManager.Instance.HideLoadingPopup();
                    PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, playerScoreFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitGlobalController);
                }
			}
			else
			{
				PopupManager.Instance.HideLoadingPopup();
				PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, leaderboardFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitGlobalController);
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
				// playerRank holds the server's 1-based rank, so rank 42 restarts the scroller at
				// index 41.
				scrollerController.Init(serviceProvider, playerRank.Value - 1);
			}
		}
	}
}
