/*
 * League leaderboard tab, locked below profile level 5. Once unlocked, LoadData fetches the
 * player's current league, passes its name to the info popup, shows its season end and any
 * configured rewards, then loads the league's scores and builds one row per score that has a
 * profile. A NotQualifiedException routes to the league leaderboard request, which only shows its
 * expiry and a not-qualified message; other league errors show a message and still finish. Every
 * finishing path goes through Initialized, which sets the flag that stops Show from loading again,
 * reveals the tab and hides the loading popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Protocol.JSON;
using Selrolor.Belvinia;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardLeagueController : LeaderboardTabController
    {
        [SerializeField]
        private Button infoButton;
        [SerializeField]
        private LeaguesPopupController infoPopup;
        [SerializeField]
        private RectTransform content;
        [SerializeField]
        private VerticalLayoutGroup layout;
        [SerializeField]
        private Transform scoreItemPrefab;
        [SerializeField]
        private GameObject leaderboardContent;
        [SerializeField]
        private GameObject levelLock;

        private bool initialized;

        protected override void Awake()
        {
            base.Awake();
        }

        public override void Show(Color color)
        {
            base.Show(color);

            if (!initialized)
            {
                InitLeagueController();
            }
        }

        private void InitLeagueController()
        {
            // Below level 5 no request is made; Initialized still runs so the lock is shown and
            // the tab counts as loaded.
            if (UserDataManager.Instance.ProfileManager.UserProfile.GetCurrentLevel() >= 5)
            {
                levelLock.SetActive(false);
                leaderboardContent.SetActive(true);

                StartCoroutine(LoadData());
            }
            else
            {
                levelLock.SetActive(true);
                leaderboardContent.SetActive(false);

                Initialized();
            }
        }

        private IEnumerator LoadData()
        {
            PopupManager.Instance.ShowLoadingPopup();

            string profileId = UserDataManager.Instance.ProfileManager.UserProfile.Id;
            var currentLeagueFlow = new LeaderboardManager.GetCurrentLeagueFlow();
            yield return currentLeagueFlow.GetCurrentLeague(profileId);

            string currentLeagueName = string.Empty;

            if (currentLeagueFlow.Error == null)
            {
                infoPopup.CurrentLeagueName = currentLeagueFlow.League.Name;
                LoadExpirationDate(currentLeagueFlow.League.SeasonEndDate);
                IList<RewardConfiguration> leagueRewards = null;

                // Rewards are looked up by league name through the leaderboard manager; when none
                // are found LoadRewards is skipped.
                if (UserDataManager.Instance.LeaderboardManager.TryGetLeagueReward(currentLeagueFlow.League.Name, out leagueRewards))
                {
                    LoadRewards(leagueRewards);
                }

                var leagueScoresFlow = new LeaderboardManager.GetLeagueScoresFlow();
                yield return leagueScoresFlow.GetLeagueScores(profileId);

                if (leagueScoresFlow.Error == null)
                {
                    LoadScores(leagueScoresFlow.Scores);
                    Initialized();
                }
                else
                {
                    PopupManager.Instance.HideLoadingPopup();
                    // Retry restarts from InitLeagueController, so the level check and the league
                    // request run again.
                    PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, leagueScoresFlow.Error.Message,
                        ScriptLocalization.RETRY, PopupManager.PopupPriority.High, InitLeagueController);
                }
            }
            else if (currentLeagueFlow.Error.GetType() == typeof(NotQualifiedException))
            {
                // The check matches the exact exception type, so a subclass of
                // NotQualifiedException takes the generic error branch; the loading popup stays up
                // until the league leaderboard request finishes.
                LoadLeagueLeaderboard();
            }
            else
            {
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, currentLeagueFlow.Error.Message,
                    ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium);
                // Initialized runs even on this error, so the tab stays empty and later Shows do
                // not retry.
                Initialized();
            }
        }

        private void LoadLeagueLeaderboard()
        {
            StartCoroutine(LoadLeagueLeaderboardOperation());
        }

        private IEnumerator LoadLeagueLeaderboardOperation()
        {
            var leagueLeaderboardFlow = new LeaderboardManager.GetLeagueLeaderboardFlow();
            yield return leagueLeaderboardFlow.GetLeagueLeaderboard();

            if (leagueLeaderboardFlow.Error == null)
            {
                LoadExpirationDate(leagueLeaderboardFlow.LeagueLeaderboard.Expires);
                // Success here still ends with the not-qualified message, since there are no
                // league scores to list.
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, ScriptLocalization.LEAGUE_NOT_QUALIFIED,
                    ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium);
                Initialized();
            }
            else
            {
                // On failure the loading popup stays up and the message's button repeats only this
                // request.
                PopupManager.Instance.ShowMessagePopup(ScriptLocalization.ERROR, leagueLeaderboardFlow.Error.Message,
                    ScriptLocalization.CONTINUE, PopupManager.PopupPriority.Medium, LoadLeagueLeaderboard);
            }
        }

        private void LoadScores(IList<Score> scores)
        {
            // x counts only rows actually added, so ranks and playerRank skip entries without a
            // profile; e.g. profiles A, null, B give A rank 1 and B rank 2 with index 1.
            int x = 0;

            for (int i = 0; i < scores.Count; i++)
            {
                var score = scores[i];

                if (score.Profile != null)
                {
                    Transform scoreItemRoot = Instantiate(scoreItemPrefab);
                    scoreItemRoot.SetParent(content, false);
                    scoreItemRoot.GetComponent<LeaderboardScoreItem>().Init(score.Value.GetValueOrDefault(), x + 1, new WelnoNexProfileData(score.Profile));

                    if (score.Profile.Id == UserDataManager.Instance.ProfileManager.UserProfile.Id)
                    {
                        playerScore.Init(score.Value.GetValueOrDefault(), x + 1, UserDataManager.Instance.ProfileManager.UserProfile);
                        playerRank = x;
                    }

                    x++;
                }
            }
        }

        /// <summary>
        /// Shared finish step, also called on the level-lock path, where this class showed no
        /// loading popup.
        /// </summary>
        private void Initialized()
        {
            initialized = true;
            canvasGroup.alpha = 1f;

            PopupManager.Instance.HideLoadingPopup();
        }

        private void OnEnable()
        {
            playerButton.onClick.AddListener(ScrollToPlayer);
            infoButton.onClick.AddListener(ShowInfoPopup);
        }

        private void OnDisable()
        {
            playerButton.onClick.RemoveListener(ScrollToPlayer);
            infoButton.onClick.RemoveListener(ShowInfoPopup);
        }

        private void ShowInfoPopup()
        {
            MasterAudioHelper.PlayButtonSound();

            // The league name is only set on the popup after a successful current-league request.
            infoPopup.Show();
        }

        private void ScrollToPlayer()
        {
            if (playerRank.HasValue)
            {
                // Same offset formula as the friends tab, using the row index counted in
                // LoadScores; e.g. index 2, item height 80, spacing 4 gives 160 + 2 + 4 = 166.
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
