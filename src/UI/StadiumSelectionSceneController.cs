/*
 * Builds the stadium selection screen in Start. After checking the card prefab and scroll
 * references, it slides the group in. If a stadium config and a court downloader exist, it creates
 * one card per stadium allowed by the current tournament season, passes each to the scroll and
 * then calls SetupScroll once. Next it registers the back action, shows tutorial popups based on
 * cached match counts and PlayerPrefs flags, and shows an ad when the static ShowAd flag is set,
 * clearing the flag afterwards.
 */
using UnityEngine;
using Selrolor.WelnoNex.Tutorial;

namespace Selrolor.WelnoNex.UI
{
    public class StadiumSelectionSceneController : MonoBehaviour
    {
        [SerializeField] private Transform stadiumCard;
        [SerializeField] private LevelSelectionScroll levelScroll;
        [SerializeField] private GroupSlider groupSlider;
        [SerializeField] private Transform hitIndicatorPopup;
        [SerializeField] private CourtDownloader courtDownloader;

        /// <summary>
        /// Static, so it keeps its value across scene loads. Start tries to show an ad when it is
        /// true, then resets it to false.
        /// </summary>
        public static bool ShowAd;
        
        private void Awake()
        {
        }

        private void Start()
        {
            // Returning here also skips the slide-in, the back action, the tutorial popups and the
            // ad.
            if (stadiumCard == null || levelScroll == null)
            {
                Debug.LogError("Assign missing references");
                return;
            }

            groupSlider.SlideIn();

            if (UserDataManager.Instance.ResourcesManager.StadiumsConfig != null && courtDownloader != null)
            {
                foreach(StadiumData stadium in UserDataManager.Instance.ResourcesManager.StadiumsConfig.Stadiums)
                {
                    //hardcode
                    bool flag = false;
                    string tournament = UserDataManager.Instance.SettingsManager.GetCurrentTournamentSeason();

                    // The season decides which surfaces are listed: the WelnoNex season shows Clay
                    // only, Wimbledon shows Clay and Grass, and US Open shows all. An unknown
                    // season logs an error but still lists every stadium.
                    if (tournament == WelnoNex.TournamentSeason.WELNONEX_SEASON)
                    {
                        if (stadium.SurfaceType != "Clay")
                            flag = true;
                    }
                    else if (tournament == WelnoNex.TournamentSeason.WIMBLEDON_SEASON)
                    {
                        if (stadium.SurfaceType != "Clay" && stadium.SurfaceType != "Grass")
                            flag = true;
                    }
                    else if (tournament == WelnoNex.TournamentSeason.US_OPEN_SEASON)
                    {
                        //nothing
                    }
                    else
                    {
                        Debug.LogError("Unknown tournament season: " + tournament);
                    }
                    //hardcode

                    if (flag)
                        continue;

                    // Instantiated without a parent; AddCard parents the card under the scroll
                    // content.
                    var card = Instantiate(stadiumCard).GetComponent<StadiumSelectionCard>();
                    card.Init(stadium, courtDownloader);
                    levelScroll.AddCard(card);
                }
                
                // Called once, after all cards are added, because the scroll then shows card 0.
                // With zero cards it does nothing, so the scroll stays invisible.
                levelScroll.SetupScroll();
            }

            BackButtonManager.Instance.SetBaseBackAction(GoBack);


            // Matches played is wins plus losses since the last tutorial. For example, 2 wins and
            // 3 losses give 5 played and 2 won.
            int numberOfMatchesPlayed = RGTutorial_PlayerPrefs.GetNumberOfMatchesWonAfterLastTutorial_Cached() + 
                RGTutorial_PlayerPrefs.GetNumberOfMatchesLostAfterLastTutorial_Cached();
            int numberOfMatchesWon = RGTutorial_PlayerPrefs.GetNumberOfMatchesWonAfterLastTutorial_Cached();
            //-- TUTORIAL STEP 2 --
            if (!RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted())
            {
                // Either threshold is enough, total matches or wins. The PlayerPrefs key makes the
                // popup appear only once.
                if (numberOfMatchesPlayed >= RGTutorial_PlayerPrefs.MATCHES_BETWEEN_STEPS || numberOfMatchesWon >= RGTutorial_PlayerPrefs.WINS_BETWEEN_STEPS)
                {
                    if (!PlayerPrefs.HasKey(RGTutorial_PlayerPrefs.SHOWED_SECOND_STEP_POPUP))
                    {
                        ShowNextTutorialStepPopup();
                        PlayerPrefsExtras.SetBool(RGTutorial_PlayerPrefs.SHOWED_SECOND_STEP_POPUP, true);
                    }
                }
                else if (numberOfMatchesPlayed == RGTutorial_PlayerPrefs.MATCHES_WITH_AID)
                {
                    // This branch runs only when the played count equals MATCHES_WITH_AID exactly
                    // and the key is unset. It turns ReturnAidEnabled on in the profile and stores
                    // the key before showing the popup.
                    if (!PlayerPrefs.HasKey(RGTutorial_PlayerPrefs.SHOWED_AID_REMOVED_POPUP) && hitIndicatorPopup != null)
                    {
                        UserDataManager.Instance.ProfileManager.UserProfile.ReturnAidEnabled = true;
                        PlayerPrefsExtras.SetBool(RGTutorial_PlayerPrefs.SHOWED_AID_REMOVED_POPUP, true);

                        Transform panel = PopupManager.Instance.ShowCustomPopup(hitIndicatorPopup, PopupManager.PopupPriority.Medium);
                        // The MessagePopup on the returned panel gets its texts and no callback.
                        panel.GetComponent<MessagePopup>().Init(I2.Loc.ScriptLocalization.FREE_CASH_CONGRATULATIONS, I2.Loc.ScriptLocalization.TUTORIAL_AID_NOT_REMOVED, I2.Loc.ScriptLocalization.UNDERSTOOD, null);
                    }
                }
            }

            //-- TUTORIAL STEP 4 --
            if (RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted() && !RGTutorial_PlayerPrefs.GetIsFourthPartIsCompleted())
            {
                // Runs only after step 2 is completed, so it cannot run in the same Start as the
                // step 2 block. It reuses the same counters and thresholds.
                if (numberOfMatchesPlayed >= RGTutorial_PlayerPrefs.MATCHES_BETWEEN_STEPS || numberOfMatchesWon >= RGTutorial_PlayerPrefs.WINS_BETWEEN_STEPS)
                {
                    if (!PlayerPrefs.HasKey(RGTutorial_PlayerPrefs.SHOWED_FOURTH_STEP_POPUP))
                    {
                        ShowNextTutorialStepPopup();
                        PlayerPrefsExtras.SetBool(RGTutorial_PlayerPrefs.SHOWED_FOURTH_STEP_POPUP, true);
                    }
                }
            }

            if (ShowAd)
            {
                WelnoNexAdManager.ShowAdIfPossible();
                ShowAd = false;
            }
        }

        private void ShowNextTutorialStepPopup()
        {
            // High-priority options popup. Confirming opens the practice scene; the close action
            // is null.
            PopupManager.Instance.ShowOptionsPopup(
                I2.Loc.ScriptLocalization.Tutorial.TUTORIAL_NEW_STEP_NOTIFICATION,
                I2.Loc.ScriptLocalization.Tutorial.TUTORIAL_GO_TO_NEXT_STEP,
                I2.Loc.ScriptLocalization.CLOSE,
                () =>
                {
                    WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
                },
                null
                , PopupManager.PopupPriority.High);
        }

        private void GoBack()
        {
            // Slides out first; the slide-out callback then loads the previous scene.
            groupSlider.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
        }
    }
}
