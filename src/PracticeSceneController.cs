/*
 * Sets up the practice menu. On start it reads tutorial progress and post-tutorial match counts
 * from RGTutorial_PlayerPrefs, then decides which tutorial buttons are interactable and which lock
 * overlays, notifications or remaining-match counters to show. OnEnable and OnDisable add and
 * remove matching click listeners. Each play handler writes the chosen mode into the static
 * InOutGameExchangeLayer fields and then loads the in-game scene. The back action slides the UI
 * group out, when a GroupSlider instance exists, before returning to the previous scene.
 */
using I2.Loc;
using Selrolor.WelnoNex.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Selrolor.WelnoNex
{
    public class PracticeSceneController : MonoBehaviour
    {
        [SerializeField] private Button tutorial1Button;
        [SerializeField] private Button tutorial2Button;
        [SerializeField] private Button tutorial4Button;
        [SerializeField] private Button tutorialCompleteButton;
        [SerializeField] private Button trainingMatchButton;

        [SerializeField] private GameObject tutorial2Notification;
        [SerializeField] private GameObject tutorial3Notification;
        [SerializeField] private GameObject tutorial4Notification;

        /// <summary>
        /// Lock overlays for tutorial steps the player cannot start yet; Start hides all three
        /// first and then shows only the ones that apply.
        /// </summary>
        [SerializeField] private GameObject tutorial2LockObject;
        [SerializeField] private GameObject tutorial3LockObject;
        [SerializeField] private GameObject tutorial4LockObject;

        /// <summary>
        /// Localization parameter holders that receive the "MATCHES" and "VICTORIES" counts still
        /// needed before the matching step unlocks.
        /// </summary>
        [SerializeField] private LocalizationParamsManager tutorial2Params;
        [SerializeField] private LocalizationParamsManager tutorial3Params;
        [SerializeField] private LocalizationParamsManager tutorial4Params;
        
        
        private void Awake()
        {
        }

        private void Start()
        {
            // The slide-in runs only when a GroupSlider instance exists, so the scene also works
            // without one.
            if (UI.GroupSlider.Instance != null)
                UI.GroupSlider.Instance.SlideIn();

            if (BackButtonManager.Instance)
                BackButtonManager.Instance.SetBaseBackAction(GoBack);

            // Every lock and counter starts hidden so that only the progress branch chosen below
            // decides what becomes visible.
            tutorial2LockObject.SetActive(false);
            tutorial3LockObject.SetActive(false);
            tutorial4LockObject.SetActive(false);
            tutorial3Params.gameObject.SetActive(false);
            tutorial4Params.gameObject.SetActive(false);

            // Only the first tutorial is open by default; the progress checks below widen this.
            bool setEnabledTutorial1Button = true;
            bool setEnabledTutorial2Button = false;
            bool setEnabledTutorial3Button = false;
            bool setEnabledTutorial4Button = false;

            // The _Cached getters below are read only after this refresh.
            RGTutorial_PlayerPrefs.RefreshCachedValues();
            // Matches played counts both wins and losses since the last tutorial. Wins are also
            // kept apart because reaching either threshold unlocks the next step.
            int matchesPlayed = RGTutorial_PlayerPrefs.GetNumberOfMatchesWonAfterLastTutorial_Cached() + RGTutorial_PlayerPrefs.GetNumberOfMatchesLostAfterLastTutorial_Cached();
            int matchesWon = RGTutorial_PlayerPrefs.GetNumberOfMatchesWonAfterLastTutorial_Cached();
            // Checks run from the furthest completed part downward, so only the highest completed
            // part decides the state. With no part completed, no branch runs: only tutorial 1 is
            // enabled and nothing is locked.
            if (RGTutorial_PlayerPrefs.GetIsFourthPartIsCompleted())
            {
                setEnabledTutorial2Button = true;
                setEnabledTutorial3Button = true;
                setEnabledTutorial4Button = true;
            }
            else if (RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted())
            {
                setEnabledTutorial2Button = true;
                // The next step unlocks when either threshold is met. For example, if
                // MATCHES_BETWEEN_STEPS were 3 and WINS_BETWEEN_STEPS were 2, one win and one loss
                // (2 played, 1 won) keeps it locked and shows 1 match and 1 victory remaining.
                if (matchesPlayed >= RGTutorial_PlayerPrefs.MATCHES_BETWEEN_STEPS || matchesWon >= RGTutorial_PlayerPrefs.WINS_BETWEEN_STEPS)
                {
                    setEnabledTutorial3Button = true;
                    tutorial3Notification.SetActive(true);
                }
                else
                {
                    // This branch runs only while both thresholds are unmet, so both differences
                    // are at least 1.
                    tutorial3Params.SetParameterValue("MATCHES", (RGTutorial_PlayerPrefs.MATCHES_BETWEEN_STEPS - matchesPlayed).ToString());
                    tutorial3Params.SetParameterValue("VICTORIES", (RGTutorial_PlayerPrefs.WINS_BETWEEN_STEPS - matchesWon).ToString());
                    tutorial3LockObject.SetActive(true);
                    tutorial3Params.gameObject.SetActive(true);
                }

                // Tutorial 4 stays locked in this branch whatever the match counts.
                tutorial4LockObject.SetActive(true);
            }
            else if (RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted())
            {
                if (matchesPlayed >= RGTutorial_PlayerPrefs.MATCHES_BETWEEN_STEPS || matchesWon >= RGTutorial_PlayerPrefs.WINS_BETWEEN_STEPS)
                {
                    setEnabledTutorial2Button = true;
                    tutorial2Notification.SetActive(true);
                }
                else
                {
                    tutorial2Params.SetParameterValue("MATCHES", (RGTutorial_PlayerPrefs.MATCHES_BETWEEN_STEPS - matchesPlayed).ToString());
                    tutorial2Params.SetParameterValue("VICTORIES", (RGTutorial_PlayerPrefs.WINS_BETWEEN_STEPS - matchesWon).ToString());
                    tutorial2LockObject.SetActive(true);
                }

                // Steps beyond the second stay locked until the second part is completed.
                tutorial3LockObject.SetActive(true);
                tutorial4LockObject.SetActive(true);
            }

            // Each button reference is optional; a missing one is skipped rather than
            // dereferenced.
            if (tutorial1Button)
                tutorial1Button.interactable = setEnabledTutorial1Button;
            if (tutorial2Button)
                tutorial2Button.interactable = setEnabledTutorial2Button;
            if (tutorial4Button)
                tutorial4Button.interactable = setEnabledTutorial4Button;
        }

        /// <summary>
        /// OnDisable removes the same method groups added here, so re-enabling the component does
        /// not stack duplicate handlers.
        /// </summary>
        private void OnEnable()
        {
            if (tutorial1Button)
                tutorial1Button.onClick.AddListener(PlayTutorial1);
            if (tutorial2Button)
                tutorial2Button.onClick.AddListener(PlayTutorial2);
            if (tutorial4Button)
                tutorial4Button.onClick.AddListener(PlayTutorial4);
            if (tutorialCompleteButton)
                tutorialCompleteButton.onClick.AddListener(PlayCompleteTutorial);
            if (trainingMatchButton)
                trainingMatchButton.onClick.AddListener(PlayTrainingMatch);
        }

        private void OnDisable()
        {
            if (tutorial1Button)
                tutorial1Button.onClick.RemoveListener(PlayTutorial1);
            if (tutorial2Button)
                tutorial2Button.onClick.RemoveListener(PlayTutorial2);
            if (tutorial4Button)
                tutorial4Button.onClick.RemoveListener(PlayTutorial4);
            if (tutorialCompleteButton)
                tutorialCompleteButton.onClick.RemoveListener(PlayCompleteTutorial);
            if (trainingMatchButton)
                trainingMatchButton.onClick.RemoveListener(PlayTrainingMatch);
        }


        private void PlayTutorial1()
        {
            // The mode values are static and are set before LoadScene, so they are in place when
            // the in-game scene starts.
            InOutGameExchangeLayer.GameMode = InGameMode.Tutorial;
            InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.FirstPart;
            SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        }

        private void PlayTutorial2()
        {
            InOutGameExchangeLayer.GameMode = InGameMode.Tutorial;
            InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.SecondPart;
            SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        }

        private void PlayTutorial4()
        {
            InOutGameExchangeLayer.GameMode = InGameMode.Tutorial;
            InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.FourthPart;
            SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        }

        private void PlayCompleteTutorial()
        {
        }

        private void PlayTrainingMatch()
        {
            // Only GameMode is set here; TutorialMode keeps whatever value it last had.
            InOutGameExchangeLayer.GameMode = InGameMode.Practice;
            SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        }

        /// <summary>
        /// Start registers this as the base back action. When a GroupSlider exists, the scene load
        /// is passed as its slide-out completion callback; otherwise the previous scene loads at
        /// once.
        /// </summary>
        private void GoBack()
        {
            if (UI.GroupSlider.Instance != null)
                UI.GroupSlider.Instance.SlideOut(WelnoNexSceneManager.LoadPreviousScene);
            else WelnoNexSceneManager.LoadPreviousScene();
        }
    }
}
