/*
 * Runs the main menu. On start it shows a loading popup, initialises the character view and starts
 * loading the inventory, and the inventory's success event drives everything else. On success it
 * sends the player to the solo map for the tutorial or to the racket minigame, or it shows badges
 * and, once leaderboard rewards are checked, runs a chain of checks that shows at most one prompt.
 * Button handlers are added in OnEnable and removed in OnDisable; each plays a sound, slides the
 * group slider out if one exists, then loads its scene. The back button does nothing until that
 * chain starts, and then it offers to quit.
 */
using Selrolor.WelnoNex.Minigames;
using Selrolor.WelnoNex.Tutorial;
using Selrolor.WelnoNex.UI;
using AndroidLocalNotification = global::AndroidLocalNotification;

namespace Selrolor.WelnoNex
{
	using UnityEngine;
	using UnityEngine.UI;
    using TMPro;
    using System;
    using System.Collections.Generic;

    public class MainMenuSceneController : MonoBehaviour
    {
        [SerializeField]
        private CharacterCustomizationManager characterCustomizationManager;

        [SerializeField]
        private Button playButton;

        [SerializeField]
        private Button tournamentsButton;

		[SerializeField]
		private Button myClubButton;

        [SerializeField]
        private Button minigamesButton;

        [SerializeField]
        private TextMeshProUGUI minigamesBottomText;

        [SerializeField]
        private Button practiceButton;

        [SerializeField]
        private Button weeklyCompetitionsButton;

        [SerializeField]
        private Button soloModeButton;

        [SerializeField]
        private GameObject achievementNotification;

        [SerializeField]
        private GameObject customizationNotification;

        [SerializeField]
        private GameObject customizationPendingNotification;

        [SerializeField]
        private GameObject tutorialStepNotification;

        [SerializeField]
        private LeaderboardRewardsChecker leaderboardRewardsChecker;

        [SerializeField]
        private RateAppManager rateAppManager;

        [SerializeField]
        private StarterPackNotificationChecker starterPackNotificationChecker;

        [SerializeField]
        private RacketMinigameTokensPopupChecker racketMinigameTokensPopupChecker;

        private static string FIRST_SESSION_KEY = "FirstSession";

        [SerializeField]
        private Transform collectFirstBagPopup;

        [SerializeField]
        private InformationBarsController informationBars;

        /// <summary>
        /// Unity calls OnEnable before Start, so the inventory event handlers are already attached
        /// when InitializeInventoryManager is called below, and neither success nor failure is
        /// missed.
        /// </summary>
        void Start()
        {
            Resources.UnloadUnusedAssets();

            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.Hide();
            }

            // The loading popup stays up until OnInitializedInventory hides it.
            PopupManager.Instance.ShowLoadingPopup(PopupManager.PopupPriority.Low);

            // Solo mode can only be opened when a solo mode config was loaded; a missing button
            // reference is skipped.
            if(soloModeButton != null)
                soloModeButton.interactable = (UserDataManager.Instance.ResourcesManager.SoloModeConfig != null);
            
            // The hint under the minigames button shows only while a normal minigame token is
            // available.
            minigamesBottomText.gameObject.SetActive(RacketMinigameTokensProvider.IsNormalTokenAvailable());

            characterCustomizationManager.Init((WelnoNexProfileBaseData)UserDataManager.Instance.ProfileManager.UserProfile);
            UserDataManager.Instance.InventoryManager.InitializeInventoryManager();

            // This is put here only for refreshing notifications if in the developement phase, some new notifications are added.
            SetLocalNotifications();

            // Clearing the base back action means the back button does nothing until
            // PostLeaderboardChecks installs the quit prompt.
            BackButtonManager.Instance.SetBaseBackAction(null);
        }

        /// <summary>
        /// Each subscription here is removed in OnDisable, so a disabled or destroyed menu gets no
        /// inventory, click or achievement callbacks. Each button is optional; a null reference
        /// just skips its listener.
        /// </summary>
        void OnEnable()
        {
            UserDataManager.Instance.InventoryManager.InitializedInventoryManager += OnInitializedInventory;
            UserDataManager.Instance.InventoryManager.FailedInventoryManagerInitialization += OnFailedInventoryInitialization;
            if (practiceButton)
            {
                practiceButton.onClick.AddListener(GoToPractice);
            }

            if (playButton)
            {
                playButton.onClick.AddListener(GoToStadiumSelection);
            }

            if (tournamentsButton)
            {
                tournamentsButton.onClick.AddListener(GoToTournaments);
            }

			if (myClubButton)
            {
				myClubButton.onClick.AddListener(GoToMyClub);
            }

            if (minigamesButton)
            {
                minigamesButton.onClick.AddListener(GoToMinigames);
            }

            if (weeklyCompetitionsButton)
            {
                weeklyCompetitionsButton.onClick.AddListener(GoToWeeklyCompetitions);
            }

            if (soloModeButton)
            {
                soloModeButton.onClick.AddListener(GoToSoloMode);
            }

            // Any achievement unlocked while the menu is active lights the achievement badge
            // straight away.
            AchievementManager.UnlockedAchievement += ShowAchievementNotification;
        }

        void OnDisable()
        {
            UserDataManager.Instance.InventoryManager.InitializedInventoryManager -= OnInitializedInventory;
            UserDataManager.Instance.InventoryManager.FailedInventoryManagerInitialization -= OnFailedInventoryInitialization;
            if (practiceButton)
            {
                practiceButton.onClick.RemoveListener(GoToPractice);
            }

            if (playButton)
            {
                playButton.onClick.RemoveListener(GoToStadiumSelection);
            }

            if (tournamentsButton)
            {
                tournamentsButton.onClick.RemoveListener(GoToTournaments);
            }

			if (myClubButton)
            {
				myClubButton.onClick.RemoveListener(GoToMyClub);
            }

            if (minigamesButton)
            {
                minigamesButton.onClick.RemoveListener(GoToMinigames);
            }

            if (weeklyCompetitionsButton)
            {
                weeklyCompetitionsButton.onClick.RemoveListener(GoToWeeklyCompetitions);
            }

            if(soloModeButton)
            {
                soloModeButton.onClick.RemoveListener(GoToSoloMode);
            }

            AchievementManager.UnlockedAchievement -= ShowAchievementNotification;
        }

        /// <summary>
        /// The order matters here. The tutorial redirect and the minigame redirect both return
        /// before the badges and reward checks, so those run only when the player stays on the
        /// menu.
        /// </summary>
        void OnInitializedInventory()
        { 
            PopupManager.Instance.HideLoadingPopup();

            // Cached tutorial values are reloaded first so that the completion check below reads
            // current data.
            RGTutorial_PlayerPrefs.RefreshCachedValues();

            if (RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted() == false)
            {
                // Players who have not finished the first tutorial part are sent to the solo map
                // instead of seeing the menu.
                GoToSoloMode();
                return;
            }
            
            // The minigame opens on its own only while a normal token is available, and later
            // passes skip this step once the minigame reports it was opened this session.
            if (RacketMinigameController.DidOpenRacketMnigameInThisSession() == false && RacketMinigameTokensProvider.IsNormalTokenAvailable())
            {
                WelnoNexSceneManager.LoadScene(RGScenes.RacketMinigameScene);
                return;
            }
            
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideIn();
            }
                
            // Check achievements for all racket setups
            CheckPendingAchievements();
            CheckNewCustomizationItems();
            
            // The handler is attached before the check starts, so the completion event is not
            // missed if it is raised during the call.
            leaderboardRewardsChecker.CheckedLeaderboardRewards += PostLeaderboardChecks;
            leaderboardRewardsChecker.CheckLeaderboardRewards();
            
            // This is a second check that the level is correct after the sign up, in case didn't manage to save some data.
            WelnoNexProfileData profile = UserDataManager.Instance.ProfileManager.UserProfile;
            profile.UpdateLevel();
        }

        /// <summary>
        /// The retry button restarts inventory loading, which again ends in one of these two
        /// handlers.
        /// </summary>
        private void OnFailedInventoryInitialization(Exception exception)
        {
            PopupManager.Instance.ShowMessagePopup(I2.Loc.ScriptLocalization.ERROR, exception.Message, I2.Loc.ScriptLocalization.RETRY, PopupManager.PopupPriority.Medium, () => {
                UserDataManager.Instance.InventoryManager.InitializeInventoryManager();
            });
        }

        /// <summary>
        /// Works as a priority chain: first-bag popup, customization hint, level-up racket reward,
        /// rate-app prompt, starter pack offer, then minigame token packs. Each step that fires
        /// returns, so at most one of them is reached per pass and the rest wait for a later pass.
        /// </summary>
        private void PostLeaderboardChecks()
        {
            // Done after leaderboard and achievements are checked
            BackButtonManager.Instance.SetBaseBackAction(ShowClosePopup);
            
            if (!UserDataManager.Instance.ProfileManager.UserProfile.GotFirstBag)
            {
                PopupManager.Instance.ShowCustomPopup(collectFirstBagPopup);
                return;
            }

            if (!UserDataManager.Instance.ProfileManager.UserProfile.VisitedCustomization)
            {
                // Within this branch the flag is false, so the hint is shown and the chain stops
                // here.
                customizationNotification.SetActive(!UserDataManager.Instance.ProfileManager.UserProfile.VisitedCustomization);
                return;
            }
                
            // Only levels above the last rewarded one are considered. Example: with current level
            // 5 and ReceivedRewardForLevel 4, the code looks for a racket with Level 5. If there
            // is none, the stored level stays 4 and the chain moves on to the rate prompt.
            int currentLevel = UserDataManager.Instance.ProfileManager.UserProfile.GetCurrentLevel();
            if (currentLevel > UserDataManager.Instance.ProfileManager.UserProfile.ReceivedRewardForLevel)
            {
                List<RacketData> rackets = UserDataManager.Instance.ItemManager.GetRackets();
                // The list is scanned from the end, and the first racket whose level equals the
                // current level wins; rackets with level 0 or below never match.
                for (int i = rackets.Count - 1; i >= 0; i--)
                {
                    int racketLevel = rackets[i].Level;
                    if (racketLevel > 0 && racketLevel == currentLevel)
                    {
                        // The popup's button calls CheckRacket, which opens the shop on the racket
                        // tab. Recording the level right after keeps the same reward popup from
                        // appearing again.
                        PopupManager.Instance.ShowRacketRewardPopup(rackets[i], true, I2.Loc.ScriptLocalization.RACKET_REWARD_CHECK, PopupManager.PopupPriority.High, CheckRacket);
                        UserDataManager.Instance.AchievementManager.IncrementAchievementProgress(WelnoNexAchievementTypes.CollectRackets, 1);
                        UserDataManager.Instance.ProfileManager.UserProfile.ReceivedRewardForLevel = currentLevel;
                        return;
                    }
                }
            }

            // A true result from Init ends the chain, so the starter pack check is skipped on that
            // pass.
            if (rateAppManager && rateAppManager.Init())
            {
                return;
            }   

            // Token packs are checked only when the starter pack checker exists and returns false,
            // which also happens when a starter pack was already shown this run.
            if (starterPackNotificationChecker && !starterPackNotificationChecker.CheckStarterPacks())
            {
                if (racketMinigameTokensPopupChecker)
                {
                    racketMinigameTokensPopupChecker.CheckMinigameTokenPacks();
                }
            }
        }

        private void CheckRacket()
        {
            ShopSceneController.InitialMenu = ShopSceneMenu.Racket;
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainShopScene);
        }

        /// <summary>
        /// The badge mirrors the profile's pending flag, so it is hidden again when nothing is
        /// pending.
        /// </summary>
        private void CheckPendingAchievements()
        {
            if (UserDataManager.Instance.ProfileManager.UserProfile.PendingAchievements)
            {
                ShowAchievementNotification();
            }
            else
            {
                HideAchievementNotification();
            }
        }

        /// <summary>
        /// This overload matches the UnlockedAchievement event signature; the achievement itself is
        /// ignored.
        /// </summary>
        private void ShowAchievementNotification(WelnoNexAchievement achievement)
        {
            ShowAchievementNotification();
        }

        private void ShowAchievementNotification()
        {
            achievementNotification.SetActive(true);
        }

        private void HideAchievementNotification()
        {
            achievementNotification.SetActive(false);
        }

        /// <summary>
        /// The badge is hidden first, then shown if any customization item's label is stored as a
        /// true flag in PlayerPrefs or if the new racket flag is set. The loop stops at the first
        /// hit, since one is enough.
        /// </summary>
        private void CheckNewCustomizationItems()
        {
            HideCustomizationNotification();

            // If a new item is unlocked
            List<CustomizationItemData> itemList = UserDataManager.Instance.ItemManager.GetCustomizationItems();
            for (int i = 0; i < itemList.Count; i++)
            {
                if (PlayerPrefsExtras.GetBool(itemList[i].Item.Label))
                {
                    ShowCustomizationNotification();
                    break;
                }
            }

            // If a new racket is unlocked
            if (PlayerPrefsExtras.GetBool("NewRacketNotificationIsActive"))
            {
                ShowCustomizationNotification();
            }
        }

        private void ShowCustomizationNotification()
        {
            customizationPendingNotification.SetActive(true);
        }

        private void HideCustomizationNotification()
        {
            customizationPendingNotification.SetActive(false);
        }

        #region Local Notifications

        /// <summary>	
        /// This function is set only for all notifications that are placed after some time in the game.
        /// </summary>
        private void SetLocalNotifications()
        {
            // ONE DAY WITHOUT PLAYIN NOTIFICATION
            NotificationManager.CancelScheduledNotification(3);

            // Cancelling id 3 before scheduling it keeps a single pending reminder, which each run
            // of Start pushes back to one day after the latest visit.
            NotificationManager.ScheduleLocalNotification(3,
                I2.Loc.ScriptLocalization.ONE_DAY_WITHOUT_PLAYING_NOTIFICATION,
                UserDataManager.Instance.GetCurrentTime().AddDays(1));
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Same pattern as the other GoTo handlers: the scene loads from the slider's completion
        /// callback, or at once when no slider instance exists.
        /// </summary>
        void GoToPractice()
        {
            MasterAudioHelper.PlayButtonSound();

            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadPractice);
            }
            else
            {
                LoadPractice();
            }
        }

        void LoadPractice()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        }

        void GoToStadiumSelection()
        {
            MasterAudioHelper.PlayButtonSound();

            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadStadiumSelection);
            }
            else
            {
                LoadStadiumSelection();
            }
        }

        void LoadStadiumSelection()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameStadiumSelectionScene);
        }

        void GoToTournaments()
        {
            MasterAudioHelper.PlayButtonSound();

            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadTournaments);
            }
            else
            {
                LoadTournaments();
            }
        }

        void LoadTournaments()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameTournamentSelectionScene);
        }

        void GoToMyClub()
        {
            MasterAudioHelper.PlayButtonSound();

            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadMyClub);
            }
            else
            {
                LoadMyClub();
            }
        }

        void LoadMyClub()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.ClanList);
        }

		void GoToMinigames()
        {
            MasterAudioHelper.PlayButtonSound();

            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadMinigames);
            }
            else
            {
                LoadMinigames();
            }
		}

        void LoadMinigames()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.RacketMinigameScene);
            AndroidLocalNotification.SendNotification(1, TimeSpan.FromSeconds(5), "Tennis Champions", "Grab your free cash");
        }

        /// <summary>
        /// This is only for playing the first part of the tutorial
        /// </summary>
        void GoToTutorial()
        {
            InOutGameExchangeLayer.GameMode = InGameMode.Tutorial;
            InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.FirstPart;
            WelnoNexSceneManager.LoadScene(RGScenes.InGameGameScene);
        }

        void GoToWeeklyCompetitions()
        {
            MasterAudioHelper.PlayButtonSound();

            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadWeeklyCompetitions);
            }
            else
            {
                LoadWeeklyCompetitions();
            }
        }

        void LoadWeeklyCompetitions()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameLeaderboardScene);
        }

        /// <summary>
        /// This is also called from OnInitializedInventory for tutorial players, so the button
        /// sound and the top bar hiding happen there too, without a click.
        /// </summary>
        void GoToSoloMode()
        {
            MasterAudioHelper.PlayButtonSound();

            informationBars.HideTopBar(false);
            
            // We make sure that all objects found over the Group slider will not be interactible.
            if (GroupSlider.Instance != null)
            {
                GroupSlider.Instance.SlideOut(LoadSoloMode);
            }
            else
            {
                LoadSoloMode();
            }
        }

        void LoadSoloMode()
        {
            WelnoNexSceneManager.LoadScene(RGScenes.OutGameSagaMapScene);
        }
        #endregion

        /// <summary>
        /// PostLeaderboardChecks installs this as the base back action. Confirming quits through
        /// Application.Quit; declining does nothing.
        /// </summary>
        private void ShowClosePopup()
        {
            PopupManager.Instance.ShowOptionsPopup(I2.Loc.ScriptLocalization.CLOSE_GAME, I2.Loc.ScriptLocalization.YES, I2.Loc.ScriptLocalization.NO, CloseGame, null, PopupManager.PopupPriority.Medium);
        }

        private void CloseGame()
        {
            Application.Quit();
        }
    }
}
