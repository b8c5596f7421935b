/*
 * Runs the post-match screen: it shows both players and the winner effect, then updates stats,
 * analytics, leaderboards and inventory before letting the player leave. Start takes one of three
 * paths from InOutGameExchangeLayer. Tournament and solo matches hide the prize and go straight to
 * the bottom bar, while stadium matches award or forfeit the stadium price. On a stadium win, a
 * leaderboard coroutine and a delayed flying-reward animation run side by side. The coroutine
 * grants the prize and calls FinishFlow, and the animation's end shows a loading popup if
 * submission is still pending. FinishFlow may offer an ad bonus before ShowBottomBar binds the
 * back action.
 */
namespace Selrolor.WelnoNex.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using DarkTonic.MasterAudio;
    using DG.Tweening;
    using GameAnalyticsSDK;
    using I2.Loc;
    using Selrolor.WelnoNex.BelviniaServices;
    using Selrolor.WelnoNex.Tutorial;
    using TMPro;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    public class GameOverSceneController : MonoBehaviour
    {
        [SerializeField] private GroupSlider slider;

        [SerializeField]
        private CharacterCustomizationManager playerCharacter;

        [SerializeField]
        private CharacterCustomizationManager opponentCharacter;
        [SerializeField] private ProfileUI playerProfileUI;
        [SerializeField] private ProfileUI opponentProfileUI;
        [SerializeField] private GameObject playerWinEffect;
        [SerializeField] private GameObject opponentWinEffect;

        [SerializeField] private Image priceIcon;
        [SerializeField] private TextMeshProUGUI priceAmount;
        [SerializeField] private CanvasGroup priceCanvasGroup;
        [SerializeField] private FlyingReward flyingReward;
        [SerializeField] private InformationBarsController informationBars;
        [SerializeField] private Transform gameOverBonusPrefab;

        /// <summary>
        /// Filled by the stadium lookup in Start and stays null for tournament and solo matches,
        /// which FinishFlow checks before reading bonus odds.
        /// </summary>
        private StadiumData stadium;
        private AchievementManager achievementManager;
        /// <summary>
        /// Seconds Start waits before launching the flying reward on stadium matches; leaderboard
        /// submission is not delayed.
        /// </summary>
        private const float INITIAL_DELAY = 1.5f;

        /// <summary>
        /// True from the start of leaderboard submission until the prize is granted; HidePrice
        /// reads it to decide whether the player sees a loading popup while the flow catches up.
        /// </summary>
        private bool submittingScores;

        private void Start()
        {
            MasterAudio.TriggerPlaylistClip("OutGame");
            // Hidden instantly so the bar can only reappear through ShowBottomBar at the end of
            // whichever path runs.
            informationBars.HideBottomBar(true);
            this.achievementManager = UserDataManager.Instance.AchievementManager;

            // The character views and the slider are optional in the scene; each is used only when
            // assigned.
            if (this.playerCharacter)
            {
                this.playerCharacter.Init(UserDataManager.Instance.ProfileManager.UserProfile);
            }

            if (this.opponentCharacter)
            {
                this.opponentCharacter.Init(InOutGameExchangeLayer.OpponentProfile);
            }

            if (this.slider)
            {
                this.slider.SlideIn();
            }

            this.playerProfileUI.UpdateProfileData(UserDataManager.Instance.ProfileManager.UserProfile);
            this.opponentProfileUI.UpdateProfileData(InOutGameExchangeLayer.OpponentProfile);
            // Exactly one of the two win effects is left active.
            this.playerWinEffect.SetActive(InOutGameExchangeLayer.PlayerHasWon);
            this.opponentWinEffect.SetActive(!InOutGameExchangeLayer.PlayerHasWon);

            // Tournament matches record no stadium stats, prize or leaderboard score here; only
            // the analytics events are sent before the bar appears.
            if(InOutGameExchangeLayer.GameMode == InGameMode.Tournament)
            {
                // No tournament prize, just make the reward invisible.
                if(this.priceCanvasGroup) {
                    this.priceCanvasGroup.alpha = 0.0f;
                }

                 // Send completion event.
                this.SendTournamentMatchCompletionEvent();

                this.ShowBottomBar();
            }
            else if(InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                // No prize, just make the reward invisible.
                if(this.priceCanvasGroup) {
                    this.priceCanvasGroup.alpha = 0.0f;
                }

                // Only a win records progress for the played level; a loss leaves the list
                // unchanged.
                if(InOutGameExchangeLayer.PlayerHasWon)
                {
                    IList sagaMapLevelProgress = UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress;

                    // An existing entry is overwritten with 400, and the index one past the end
                    // appends a new entry, so progress grows one level at a time. For example,
                    // with Count 3, index 1 overwrites, index 3 appends to make Count 4, and index
                    // 5 only logs an error.
                    if(sagaMapLevelProgress.Count > InOutGameExchangeLayer.SagaMapLevelIndex) {
                        sagaMapLevelProgress[InOutGameExchangeLayer.SagaMapLevelIndex] = 400;
                        // The modified list is assigned back through the property rather than only
                        // changed in place.
                        UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress = sagaMapLevelProgress;
                    } else if(sagaMapLevelProgress.Count == InOutGameExchangeLayer.SagaMapLevelIndex) {
                        sagaMapLevelProgress.Add(400);
                        UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress = sagaMapLevelProgress;
                    } else {
                        Debug.LogErrorFormat("Illegal saga level, there's no state recorded for some level previous to {0}", InOutGameExchangeLayer.SagaMapLevelIndex);
                    }
                }

                this.ShowBottomBar();
            }
            else if (UserDataManager.Instance.ResourcesManager.StadiumsConfig.TryGetStadiumById(InOutGameExchangeLayer.MatchmakingStadiumId, out this.stadium))
            {
                // Shows the full price first; the same method is handed to the flying reward as
                // its progress callback.
                this.UpdatePriceAmount(this.stadium.Price);
                // Stats and analytics are recorded before any reward animation or server call, for
                // wins and losses alike.
                this.UpdatePlayerStats();
                this.SendCompletionEvent();

                if (InOutGameExchangeLayer.PlayerHasWon)
                {
                    // Submission starts at once and runs alongside the delayed animation; its
                    // final step grants the prize and calls FinishFlow.
                    this.SubmitLeaderboardScores();

                    DOVirtual.DelayedCall(INITIAL_DELAY, () =>
                    {
                        // Coins fly toward the player's profile, and HidePrice at the end shows a
                        // loading popup if the prize has not yet been granted.
                        this.flyingReward.GiveReward(
                            CurrencyHelper.SoftCurrency,
                            this.stadium.Price,
                            this.playerProfileUI.transform.position,
                            this.UpdatePriceAmount,
                            this.HidePrice);
                    });
                }
                else
                {
                    DOVirtual.DelayedCall(INITIAL_DELAY, () =>
                    {
                        // On a loss the coins fly toward the opponent, and because no submission
                        // or prize grant happens, the animation's end is what calls FinishFlow.
                        this.flyingReward.GiveReward(
                            CurrencyHelper.SoftCurrency,
                            this.stadium.Price,
                            this.opponentProfileUI.transform.position,
                            this.UpdatePriceAmount,
                            () => {
                                this.HidePrice();
                                this.FinishFlow();
                            });
                    });
                }
            }
        }

        /// <summary>
        /// Subscribing here and removing in OnDisable keeps the player's profile panel following
        /// profile updates only while this object is enabled.
        /// </summary>
        private void OnEnable()
        {
            UserDataManager.Instance.ProfileManager.UserProfile.ProfileUpdated += this.playerProfileUI.UpdateProfileData;
        }

        private void OnDisable()
        {
            UserDataManager.Instance.ProfileManager.UserProfile.ProfileUpdated -= this.playerProfileUI.UpdateProfileData;
        }

        /// <summary>
        /// Applies the match result from InOutGameExchangeLayer to the stored profile and
        /// achievements; wins and losses update different counters, then shared totals are added
        /// for both.
        /// </summary>
        private void UpdatePlayerStats()
        {
            var userProfile = UserDataManager.Instance.ProfileManager.UserProfile;

            if (InOutGameExchangeLayer.PlayerHasWon)
            {
                userProfile.Experience += this.stadium.XP;
                this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGames, 1);
                // Only the five listed stadium ids feed a per-court win achievement; any other id
                // gets none.
                switch(InOutGameExchangeLayer.MatchmakingStadiumId)
                {
                    case "stadium0":this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGamesCourt1, 1);
                                    break;
                    case "stadium1":this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGamesCourt2, 1);
                                    break;
                    case "stadium2":this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGamesCourt3, 1);
                                    break;
                    case "stadium3":this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGamesCourt4, 1);
                                    break;
                    case "stadium4":this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGamesCourt5, 1);
                                    break;
                }
                userProfile.WinsInARow++;
                userProfile.GamesWon++;
                userProfile.TotalSoftCurrencyEarned += this.stadium.Price;

                // Update win ratio
                IList latestGamesResults = userProfile.LatestGamesResults;
                // Appends the result and writes the list back through the property; the trim below
                // keeps only the newest three.
                latestGamesResults.Add(true);
                userProfile.LatestGamesResults = latestGamesResults;
                userProfile.LastGameWon = true;

                userProfile.LastGameAiMode = (int)InOutGameExchangeLayer.UsedAiMode;

                // Incr matches won after last tutorial
                RGTutorial_PlayerPrefs.RefreshCachedValues();
                // Values are refreshed before reading the cached count so the increment builds on
                // the stored number.
                int num_wins = RGTutorial_PlayerPrefs.GetNumberOfMatchesWonAfterLastTutorial_Cached();
                RGTutorial_PlayerPrefs.SetNumberOfMatchesWonAfterLastTutorial(num_wins + 1);
            }
            else
            {
                // A loss grants the stadium's LoseXP and resets the win streak to 0.
                userProfile.Experience += this.stadium.LoseXP;
                userProfile.WinsInARow = 0;
                userProfile.GamesLost++;

                // Update win ratio
                IList latestGamesResults = userProfile.LatestGamesResults;
                latestGamesResults.Add(false);
                userProfile.LatestGamesResults = latestGamesResults;
                userProfile.LastGameWon = false;

                userProfile.LastGameAiMode = (int)InOutGameExchangeLayer.UsedAiMode;

                // Incr matches lost after last tutorial
                RGTutorial_PlayerPrefs.RefreshCachedValues();
                int num_losses = RGTutorial_PlayerPrefs.GetNumberOfMatchesLostAfterLastTutorial_Cached();
                RGTutorial_PlayerPrefs.SetNumberOfMatchesLostAfterLastTutorial(num_losses + 1);
            }

            // Drops the oldest results from the front until three remain: a history of W,L,W plus
            // a new L becomes W,L,W,L and then L,W,L.
            while (userProfile.LatestGamesResults.Count > 3)
            {
                userProfile.LatestGamesResults.RemoveAt(0);
            }

            userProfile.GamesSinceLastRateShowing++;
            this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.PlayGames, 1);
            // Per-match counts of aces, winning lobs and winning shorts are cast to uint and added
            // to both the profile totals and the matching achievements.
            userProfile.TotalAces += (uint)(InOutGameExchangeLayer.AcesNumThisGame);
            this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.MakeAce, (uint)(InOutGameExchangeLayer.AcesNumThisGame));
            userProfile.WinningLobes += (uint)(InOutGameExchangeLayer.WinningLobesThisGame);
            this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.MakeWinningLobs, (uint)(InOutGameExchangeLayer.WinningLobesThisGame));
            userProfile.WinningShorts += (uint)(InOutGameExchangeLayer.WinningShortsThisGame);
            this.achievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.MakeWinningShorts, (uint)(InOutGameExchangeLayer.WinningShortsThisGame));

            // Raised once, after every field above has been updated.
            userProfile.NotifyProfileUpdate();
        }

        /// <summary>
        /// Sends two GameAnalytics design events with colon-separated ids, such as
        /// Game:stadium2:Win, and AI followed by the AI mode's enum name and the result.
        /// </summary>
        private void SendCompletionEvent()
        {
            // GAMES
            GameAnalytics.NewDesignEvent(string.Format("{0}:{1}:{2}",
                "Game",
                InOutGameExchangeLayer.MatchmakingStadiumId,
                InOutGameExchangeLayer.PlayerHasWon ? "Win" : "Lose"));

            // AI MODE
            GameAnalytics.NewDesignEvent(string.Format("{0}:{1}:{2}",
                "AI",
                InOutGameExchangeLayer.UsedAiMode.ToString(),
                InOutGameExchangeLayer.PlayerHasWon ? "Win" : "Lose"));
        }

        /// <summary>
        /// Sends the same pair of events as SendCompletionEvent, except that the first id is built
        /// from TournamentGame and the tournament id.
        /// </summary>
        private void SendTournamentMatchCompletionEvent()
        {
            // GAMES
            GameAnalytics.NewDesignEvent(string.Format("{0}:{1}:{2}",
                "TournamentGame",
                InOutGameExchangeLayer.TournamentId,
                InOutGameExchangeLayer.PlayerHasWon ? "Win" : "Lose"));

            // AI MODE
            GameAnalytics.NewDesignEvent(string.Format("{0}:{1}:{2}",
                "AI",
                InOutGameExchangeLayer.UsedAiMode.ToString(),
                InOutGameExchangeLayer.PlayerHasWon ? "Win" : "Lose"));
        }

        /// <summary>
        /// Formats with thousands separators and no decimals in the current culture, so 12345 shows
        /// as 12,345 under English settings.
        /// </summary>
        private void UpdatePriceAmount(uint amount)
        {
            this.priceAmount.text = amount.ToString("N0");
        }

        private void SubmitLeaderboardScores() {
            this.StartCoroutine(this.SubmitLeaderboardScoresOperations());
        }

        /// <summary>
        /// Submits the stadium price as the score to the global, national, league and clan
        /// leaderboards in that order, each waiting for the previous one to succeed.
        /// </summary>
        private IEnumerator SubmitLeaderboardScoresOperations() {

            this.submittingScores = true;

            yield return this.SubmitGlobalScore();
            yield return this.SubmitNationalScore();
            yield return this.SubmitLeagueScore();
            yield return this.SubmitClanVsClanScore();

            // For a stadium match this goes on to grant the prize.
            if(InOutGameExchangeLayer.GameMode == InGameMode.Tournament) {
                this.ShowBottomBar();
            } else {
                this.GetStadiumPrize();
            }
        }

        /// <summary>
        /// Targets the clan's board by ClanId, with the player id and the stadium price as the
        /// score, and only when ClanId is not string.Empty.
        /// </summary>
        private IEnumerator SubmitClanVsClanScore() {

            string clanID = UserDataManager.Instance.ProfileManager.UserProfile.ClanId;

            // Submit score if player is in a clan.
            if(clanID != string.Empty) {
                var globalFlow = new BelviniaServices.LeaderboardManager.SubmitScoreFlow();
                yield return globalFlow.SubmitScore(
                                clanID, 
                                UserDataManager.Instance.ProfileManager.UserProfile.Id, 
                                (int)this.stadium.Price, 
                                true); 
                if (globalFlow.Error != null) {
                    yield return this.WaitForRetry(globalFlow.Error);
                    yield return this.SubmitClanVsClanScore();
                }
            }
        }

        /// <summary>
        /// Each failed submit waits for the player to choose retry before submitting again; the
        /// submit coroutines only finish once the submit succeeds.
        /// </summary>
        private IEnumerator WaitForRetry(Exception error)
        {
            bool retry = false;
            PopupManager.Instance.ShowMessagePopup(
                ScriptLocalization.ERROR,
                error.Message,
                ScriptLocalization.RETRY,
                PopupManager.PopupPriority.Medium,
                () => retry = true);
            yield return new WaitUntil(() => retry);
        }

        /// <summary>
        /// The global board is addressed by its fixed name, with the player id and the stadium
        /// price as the score.
        /// </summary>
        private IEnumerator SubmitGlobalScore()
        {
            var globalFlow = new BelviniaServices.LeaderboardManager.SubmitScoreByNameFlow();
            yield return globalFlow.SubmitScoreByName(
                            BelviniaServices.LeaderboardManager.GLOBAL_LEADERBOARD_NAME,
                            UserDataManager.Instance.ProfileManager.UserProfile.Id, 
                            (int)this.stadium.Price,
                            true);
            if(globalFlow.Error != null)
            {
                yield return this.WaitForRetry(globalFlow.Error);
                yield return this.SubmitGlobalScore();
            }
        }

        /// <summary>
        /// The national board name is the prefix joined with the device locale, so each locale
        /// submits to its own board.
        /// </summary>
        private IEnumerator SubmitNationalScore()
        {
            var nationalFlow = new BelviniaServices.LeaderboardManager.SubmitScoreByNameFlow();
            yield return nationalFlow.SubmitScoreByName(
                            BelviniaServices.LeaderboardManager.NATIONAL_LEADERBOARD_PREFIX + LocaleHelper.GetLocale(), 
                            UserDataManager.Instance.ProfileManager.UserProfile.Id, 
                            (int)this.stadium.Price,
                            true);
            if(nationalFlow.Error != null)
            {
                yield return this.WaitForRetry(nationalFlow.Error);
                yield return this.SubmitNationalScore();
            }
        }

        /// <summary>
        /// League submission passes only the player id and the score, with no board name.
        /// </summary>
        private IEnumerator SubmitLeagueScore()
        {
            var leagueFlow = new BelviniaServices.LeaderboardManager.SubmitLeagueScoreFlow();
            yield return leagueFlow.SubmitLeagueScore(
                            UserDataManager.Instance.ProfileManager.UserProfile.Id, 
                            (int)this.stadium.Price);
            if(leagueFlow.Error != null)
            {
                yield return this.WaitForRetry(leagueFlow.Error);
                yield return this.SubmitLeagueScore();
            }
        }

        /// <summary>
        /// Adds the stadium price in soft currency to the inventory; success continues to
        /// ReceivedPrize and failure to FailedReceivePrize.
        /// </summary>
        private void GetStadiumPrize()
        {
            UserDataManager.Instance.InventoryManager.AddItem(
                CurrencyHelper.SoftCurrency, 
                this.stadium.Price, 
                this.ReceivedPrize, 
                this.FailedReceivePrize);
        }

        /// <summary>
        /// Ends the win path: it clears the pending flag, removes any loading popup that HidePrice
        /// showed, and moves on to FinishFlow.
        /// </summary>
        private void ReceivedPrize()
        {
            this.submittingScores = false;
            PopupManager.Instance.HideLoadingPopup();
            this.FinishFlow();
        }

        /// <summary>
        /// The retry button restarts SubmitLeaderboardScores, so all four leaderboard submissions
        /// are sent again before the prize is retried.
        /// </summary>
        private void FailedReceivePrize(Exception error)
        {
            PopupManager.Instance.ShowMessagePopup(
                ScriptLocalization.ERROR, 
                error.Message, 
                ScriptLocalization.RETRY, 
                PopupManager.PopupPriority.Medium,
                this.SubmitLeaderboardScores);
        }

        /// <summary>
        /// Called when the flying reward ends; the loading popup appears only while the win path is
        /// still submitting, and ReceivedPrize hides it.
        /// </summary>
        private void HidePrice()
        {
            this.priceCanvasGroup.DOFade(0, 0.5f);

            if(this.submittingScores)
            {
                PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);
            }
        }

        private void FinishFlow()
        {
            // Bonus odds come from the stadium: AdBonusDouble after a win, AdBonus after a loss,
            // and 0 when there is no stadium.
            float bonusProbability = 0;
            if (this.stadium != null) {
                bonusProbability = InOutGameExchangeLayer.PlayerHasWon
                    ? this.stadium.AdBonusDouble
                    : this.stadium.AdBonus;
            }

            // Random.value lies between 0 and 1, so odds of 0.3 show the bonus popup on roughly
            // three finishes in ten when a rewarded ad is ready; odds of 0 never show it.
            if (AdinCube.Rewarded.IsReady()
                && this.gameOverBonusPrefab != null
                && this.stadium != null
                && UnityEngine.Random.value < bonusProbability)
            {
                // The popup receives the win flag and the stadium fee and price, with
                // ShowBottomBar and GetBonus as its two callbacks; both lead to the bottom bar.
                var tr = PopupManager.Instance.ShowCustomPopup(this.gameOverBonusPrefab, PopupManager.PopupPriority.Medium);
                var popup = tr.GetComponent<GameOverBonusPopup>();
                popup.Init(
                    InOutGameExchangeLayer.PlayerHasWon,
                    this.stadium.Fee,
                    this.stadium.Price,
                    this.ShowBottomBar,
                    this.GetBonus);
            }
            else
            {
                this.ShowBottomBar();
            }
        }

        private void GetBonus()
        {
            // Collects the stadium price after a win or the stadium fee after a loss, passing
            // ShowBottomBar as the popup's callback.
            PopupManager.Instance.ShowCollectRewardPopup(
                new KeyValuePair<string, uint>(
                    CurrencyHelper.SoftCurrency, 
                    InOutGameExchangeLayer.PlayerHasWon ? this.stadium.Price : this.stadium.Fee),
                I2.Loc.ScriptLocalization.FREE_CASH_CONGRATULATIONS,
                CollectRewardType.LocalAndBelvinia,
                PopupManager.PopupPriority.Medium,
                this.ShowBottomBar);
        }

        /// <summary>
        /// Binds the base back action to the scene that matches the game mode, then slides the
        /// bottom bar in.
        /// </summary>
        private void ShowBottomBar()
        {
            if(InOutGameExchangeLayer.GameMode == InGameMode.Tournament) {
                BackButtonManager.Instance.SetBaseBackAction(() => this.ContinueToScene(this.GoToTournament));
            } else if(InOutGameExchangeLayer.GameMode == InGameMode.SoloMode) {
                BackButtonManager.Instance.SetBaseBackAction(() => this.ContinueToScene(this.GoToSoloMode));
            } else {
                BackButtonManager.Instance.SetBaseBackAction(() => this.ContinueToScene(this.GoToStadiumSelection));
            }
            
            this.informationBars.ShowBottomBar(false);
        }

        /// <summary>
        /// Slides the screen out before running the scene change when a slider is assigned, and
        /// otherwise runs it at once; a null callback does nothing.
        /// </summary>
        private void ContinueToScene(Action callback)
        {
            if(callback != null)
            {
                if(this.slider)
                {
                    this.slider.SlideOut(callback);
                }
                else
                {
                    callback();
                }
            }
        }

        /// <summary>
        /// The flag is set right after LoadScene; Unity loads the scene on the next frame, so the
        /// new scene's controller still sees it.
        /// </summary>
        private void GoToStadiumSelection()
        {
            SceneManager.LoadScene(RGScenes.OutGameStadiumSelectionScene);
			StadiumSelectionSceneController.ShowAd = true;
        }

        private void GoToTournament() {
            SceneManager.LoadScene(RGScenes.OutGameTournamentScene);
        }

        private void GoToSoloMode() {
            SceneManager.LoadScene(RGScenes.OutGameSagaMapScene);
        }
    }
}
