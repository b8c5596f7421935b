/*
 * Friends leaderboard tab: shows a login prompt when Facebook is not logged in, otherwise loads
 * the global scheduled leaderboard, its expiry, friends reward tiers and a score list, and builds
 * one row per score. Loading keeps the tab transparent behind the loading popup, and failures
 * offer a retry that restarts from InitFriendsController. The initialized flag, set only after
 * scores load, stops Show from reloading, while a Facebook login event received while enabled runs
 * the init again. The player's row also fills the inherited player item and playerRank, which the
 * player button uses to scroll the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.Belvinia.Protocol.JSON;
using Selrolor.Belvinia.Entities;

namespace Selrolor.WelnoNex.UI
{
	public class LeaderboardFriendsController : LeaderboardTabController
	{
		[SerializeField]
		private RectTransform content;
		[SerializeField]
		private VerticalLayoutGroup layout;
		[SerializeField]
		private Transform scoreItemPrefab;
		[SerializeField]
		private GameObject loggedInContent;
		[SerializeField]
		private GameObject loggedOutContent;
		[SerializeField]
		private FacebookButton facebookButton;

		private bool initialized;

		protected override void Awake()
		{
			base.Awake();

			// Both panels start hidden so neither shows before InitFriendsController decides which
			// one applies.
			loggedInContent.SetActive(false);
			loggedOutContent.SetActive(false);
		}

		private void OnEnable()
		{
            playerButton.onClick.AddListener(ScrollToPlayer);
            FacebookManager.OnLoggedIn += InitFriendsController;
		}

		private void OnDisable()
		{
            playerButton.onClick.RemoveListener(ScrollToPlayer);
            FacebookManager.OnLoggedIn -= InitFriendsController;
		}

		public override void Show(Color color)
		{
			base.Show(color);

			if (!initialized)
			{
				InitFriendsController();
			}
		}

		private void InitFriendsController()
		{
			bool isLoggedIn = FacebookManager.IsLoggedIn();

			loggedInContent.SetActive(isLoggedIn);
			loggedOutContent.SetActive(!isLoggedIn);

			if (isLoggedIn)
			{
				// Kept invisible until LoadData succeeds; on failure it stays transparent behind
				// the retry popup.
				canvasGroup.alpha = 0f;
				StartCoroutine(LoadData());
			}
			else
			{
				canvasGroup.alpha = 1f;
			}
		}

		private IEnumerator LoadData()
		{
			PopupManager.Instance.ShowLoadingPopup();

			var leaderboardFlow = new LeaderboardManager.GetScheduledLeaderboardByNameFlow();
			yield return leaderboardFlow.GetScheduledLeaderboardByName(LeaderboardManager.GLOBAL_LEADERBOARD_NAME);

			if (leaderboardFlow.Error == null)
			{
				LoadExpirationDate(leaderboardFlow.Leaderboard.Expires);
				LoadRewards(leaderboardFlow.Leaderboard.Properties.FriendsRewardTiers);

				var scoresFlow = new LeaderboardManager.GetScoresFlow();
				yield return scoresFlow.GetScores(leaderboardFlow.Leaderboard.Id, true);

				if (scoresFlow.Error == null)
				{
					LoadScores(scoresFlow.Scores);

					canvasGroup.alpha = 1f;
					initialized = true;
					PopupManager.Instance.HideLoadingPopup();
				}
				else
				{
					PopupManager.Instance.HideLoadingPopup();
					PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, scoresFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitFriendsController);
				}
			}
			else
			{
				PopupManager.Instance.HideLoadingPopup();
				PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, leaderboardFlow.Error.Message, ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitFriendsController);
			}
		}

		private void LoadScores(IList<Score> scores)
		{
			for (int i = 0; i < scores.Count; i++)
			{
				Transform scoreItemRoot = Instantiate(scoreItemPrefab);
				scoreItemRoot.SetParent(content, false);
				Score score = scores[i];
				// The displayed rank is 1-based, while playerRank below stores the 0-based row
				// index used by ScrollToPlayer.
				scoreItemRoot.GetComponent<LeaderboardScoreItem>().Init(score.Value.GetValueOrDefault(), i + 1, new WelnoNexProfileData(score.Profile));

				if (score.Profile.Id == UserDataManager.Instance.ProfileManager.UserProfile.Id)
				{
					playerScore.Init(score.Value.GetValueOrDefault(), i + 1, UserDataManager.Instance.ProfileManager.UserProfile);
					playerRank = i;
				}
			}
		}

		private void ScrollToPlayer()
		{
			if (playerRank.HasValue)
			{
				// Offset is rows above times item height, plus half a spacing and one full spacing
				// for each further gap; e.g. index 3, height 100, spacing 10 gives 300 + 5 + 20 =
				// 325.
				float scrollTo = playerRank.Value * scoreItemPrefab.GetComponent<RectTransform>().sizeDelta.y;

				if (playerRank.Value > 0)
				{
					scrollTo += (layout.spacing / 2);
					scrollTo += (playerRank.Value - 1) * layout.spacing;
				}

				content.anchoredPosition = new Vector2(0, scrollTo);
			}
		}
	}
}
