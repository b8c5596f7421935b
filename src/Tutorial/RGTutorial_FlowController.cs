/*
 * Drives the tutorial as a state machine over RGTutorial_StepId: it subscribes to the trigger hub
 * found on a configured GameObject, advances the step when taps, returns, reaches, aim changes or
 * zone hits meet each step's goal, and uses Update timers for the timed steps. Every transition
 * goes through ToggleStep, which sends an analytics progression event, raises OnTutorialStepEnd
 * for the old step, resets step-specific counters and timers, and then raises OnTutorialStepBegin
 * for the new one. Progress is published through OnTutorialStepProgress as (step, done, target).
 * Finishing a part stores its completion flag in the user profile and, on first completion, zeroes
 * the win and loss counters kept by RGTutorial_PlayerPrefs.
 */
namespace Selrolor.WelnoNex.Tutorial
{
  using System;
  using UnityEngine;

  [AddComponentMenu ("RGTutorial/Flow Controller")]
  public class RGTutorial_FlowController : MonoBehaviour, RGTutorial_IEventSender, RGTutorial_IStateInfo
  {
    /// <summary>
    /// Must hold a component implementing RGTutorial_ITriggersHub; Awake looks it up and logs an
    /// error when the field is unset.
    /// </summary>
    [SerializeField] private GameObject ITriggersHubGameObj;
    private RGTutorial_ITriggersHub triggersHub;
    /// <summary>
    /// Counts time spent in WaitingForInGameUIToAppear; ToggleStep zeroes it when that step begins.
    /// </summary>
    private float  waitingForUIToAppearTimer;
    /// <summary>
    /// Shared counter reused by several steps (reaches and returns, drops, lobs); ToggleStep zeroes
    /// it when each of those steps begins.
    /// </summary>
    private int returnsByPlayerNum;
    private bool isZoneAHit;
    private bool isZoneBHit;

    /// <summary>
    /// Seconds since the last step change, exposed as CurrentStateTimer.
    /// </summary>
    private float stepTimer;

    /// <summary>
    /// Latched once the aim goes below -0.65 or above 0.65 during MoveArrow_Task.
    /// </summary>
    private bool leftArrowHargetHit;
    private bool rightArrowHargetHit;

    /// <summary>
    /// Which of the three AimReturnHit_Task zones has been hit; all are cleared when that step
    /// begins.
    /// </summary>
    private bool isLeftZoneHit;
    private bool isCenterZoneHit;
    private bool isRightZoneHit;

    /// <summary>
    /// Events start with empty handlers so they can be raised without a null check.
    /// </summary>
    public event Action<RGTutorial_StepId, int, int> OnTutorialStepProgress = (a, b, c) => { };

    public event Action<RGTutorial_StepId> OnTutorialStepBegin = (a) => { };

    public event Action<RGTutorial_StepId> OnTutorialStepEnd = (a) => { };

    private RGTutorial_StepId currentStep = RGTutorial_StepId.None;

    public bool IsTutorialActive { get; private set; }

    public RGTutorial_StepId CurrentStep
    {
      get
      {
        return currentStep;
      }

      private set
      {
        currentStep = value;
      }
    }

    public float CurrentStateTimer
    {
      get
      {
        return stepTimer;
      }
    }

    /// <summary>
    /// Resolves the hub in Awake so it exists before OnEnable subscribes; if it stays null, no
    /// tutorial events reach this controller.
    /// </summary>
    private void Awake ()
    {
      if (ITriggersHubGameObj != null) {
        triggersHub = ITriggersHubGameObj.GetComponent<RGTutorial_ITriggersHub> ();
      }
      else {
        Debug.LogError ("Missing Inspector-driven reference: ITriggersHubGameObj", this);
      }
    }

    private void Start ()
    {
      // Loads the stored win and loss counters into the static cache before they are read.
      RGTutorial_PlayerPrefs.RefreshCachedValues ();
    }

    private void OnEnable ()
    {
      if (triggersHub != null) {
        triggersHub.OnTutorialSessionStarted += OnTutorialSessionStarted;
        triggersHub.OnToggleGameplayState += OnGameReadyToRun;
        triggersHub.OnScreenTap += OnScreenTap;

        triggersHub.OnPlayerReturnsBall += OnPlayerReturnsBall;
        triggersHub.OnZoneHitByBall += OnZoneHitByBall;
        triggersHub.OnPlayerReachedBall += OnPlayerReachedBall;
        triggersHub.OnPlayerAimChanged += OnPlayerAimChanged;
      }
    }

    private void OnDisable ()
    {
      if (triggersHub != null) {
        triggersHub.OnTutorialSessionStarted -= OnTutorialSessionStarted;
        triggersHub.OnToggleGameplayState -= OnGameReadyToRun;
        triggersHub.OnScreenTap -= OnScreenTap;

        triggersHub.OnPlayerReturnsBall -= OnPlayerReturnsBall;
        triggersHub.OnZoneHitByBall -= OnZoneHitByBall;
        triggersHub.OnPlayerReachedBall -= OnPlayerReachedBall;
        triggersHub.OnPlayerAimChanged -= OnPlayerAimChanged;
      }
    }

    private void Update ()
    {
      stepTimer += Time.deltaTime;

      // After more than 0.5 s in this step, picks the welcome step for the current tutorial part;
      // FirstPart and None both map to WelcomeMessage_Info.
      if (CurrentStep == RGTutorial_StepId.WaitingForInGameUIToAppear) {
        waitingForUIToAppearTimer += Time.deltaTime;

        if (waitingForUIToAppearTimer > 0.5f) {
          RGTutorial_StepId nextStepId = RGTutorial_StepId.WaitingForGameplayState;
          if (InOutGameExchangeLayer.TutorialMode == InGameTutorialMode.FirstPart || InOutGameExchangeLayer.TutorialMode == InGameTutorialMode.None) {
            nextStepId = RGTutorial_StepId.WelcomeMessage_Info;
          }
          else if (InOutGameExchangeLayer.TutorialMode == InGameTutorialMode.SecondPart) {
            nextStepId = RGTutorial_StepId.SecondPartWelcome_Info;
          }
          else if (InOutGameExchangeLayer.TutorialMode == InGameTutorialMode.FourthPart) {
            nextStepId = RGTutorial_StepId.FourthPartWelcome_Info;
          }
          else {
            // An unrecognised mode logs an error and moves back to WaitingForGameplayState.
            Debug.LogError ("Unknown tutorial mode: " + InOutGameExchangeLayer.TutorialMode.ToString ());
          }
          ToggleStep (nextStepId);
        }
      }
      else if (CurrentStep == RGTutorial_StepId.BeforeAimingReturn_Delay) {
        // Holds for 1.5 s after both arrow targets are reached before asking for the aimed return.
        if (stepTimer > 1.5f) {
          ToggleStep (RGTutorial_StepId.AimReturnHit_Task);
        }
      }
    }

    /// <summary>
    /// Starts the flow by waiting for the gameplay-state toggle; the UI wait and the welcome step
    /// follow from there.
    /// </summary>
    private void OnTutorialSessionStarted ()
    {
      IsTutorialActive = true;

      ToggleStep (RGTutorial_StepId.WaitingForGameplayState);
    }

    private void OnGameReadyToRun ()
    {
      // Toggles arriving in any other step are ignored, so a later toggle does not restart the
      // flow.
      if (CurrentStep == RGTutorial_StepId.WaitingForGameplayState) {
        ToggleStep (RGTutorial_StepId.WaitingForInGameUIToAppear);
      }
    }

    private void OnScreenTap ()
    {
      // Taps advance only the info steps; FirstPartFinished_Info, SecondPartFinished_Info and
      // AfterLobs_Info end the tutorial by moving to None and clearing IsTutorialActive.
      if (CurrentStep == RGTutorial_StepId.WelcomeMessage_Info) {
        ToggleStep (RGTutorial_StepId.HoldYourPhone_Info);
      }
      else if (currentStep == RGTutorial_StepId.HoldYourPhone_Info) {
        ToggleStep (RGTutorial_StepId.MoveTowardsTheBall_Task);
      }
      else if (CurrentStep == RGTutorial_StepId.FirstPartFinished_Info) {
        ToggleStep (RGTutorial_StepId.None);
        IsTutorialActive = false;
      }
      else if (CurrentStep == RGTutorial_StepId.SecondPartWelcome_Info) {
        ToggleStep (RGTutorial_StepId.MoveArrow_Task);
      }
      else if (CurrentStep == RGTutorial_StepId.SecondPartFinished_Info) {
        ToggleStep (RGTutorial_StepId.None);
        IsTutorialActive = false;
      }
      else if (CurrentStep == RGTutorial_StepId.FourthPartWelcome_Info) {
        ToggleStep (RGTutorial_StepId.HowToShort_Info);
      }
      else if (CurrentStep == RGTutorial_StepId.HowToShort_Info) {
        ToggleStep (RGTutorial_StepId.PerformDrops_Task);
      }
      else if (CurrentStep == RGTutorial_StepId.AfterDrops_Info) {
        ToggleStep (RGTutorial_StepId.HowToLob_Info);
      }
      else if (CurrentStep == RGTutorial_StepId.HowToLob_Info) {
        ToggleStep (RGTutorial_StepId.PerformLobs_Task);
      }
      else if (CurrentStep == RGTutorial_StepId.AfterLobs_Info) {
        ToggleStep (RGTutorial_StepId.None);
        IsTutorialActive = false;
      }
    }

    private void OnPlayerReturnsBall (float powerbarValue)
    {
      // Returns during MoveTowardsTheBall_Task add to the same goal of 5 as reaches but publish no
      // progress.
      if (CurrentStep == RGTutorial_StepId.MoveTowardsTheBall_Task) {
        returnsByPlayerNum++;

        if (returnsByPlayerNum >= 5) {
          ToggleStep (RGTutorial_StepId.ReturnTheBallXTimes_Task);
        }
      }
      else if (CurrentStep == RGTutorial_StepId.ReturnTheBallXTimes_Task) {
        // The counter was zeroed on entering this step, so the third return here finishes part
        // one.
        returnsByPlayerNum++;
        OnTutorialStepProgress (CurrentStep, returnsByPlayerNum, 3);

        if (returnsByPlayerNum >= 3) {
          ToggleStep (RGTutorial_StepId.FirstPartFinished_Info);
        }
      }
    }

    private void OnPlayerReachedBall ()
    {
      // Each reach adds one and publishes progress out of 5; e.g. three reaches plus two returns
      // bring the counter to 5 and move on to ReturnTheBallXTimes_Task.
      if (CurrentStep == RGTutorial_StepId.MoveTowardsTheBall_Task) {
        returnsByPlayerNum++;
        OnTutorialStepProgress (CurrentStep, returnsByPlayerNum, 5);

        if (returnsByPlayerNum >= 5) {
          ToggleStep (RGTutorial_StepId.ReturnTheBallXTimes_Task);
        }
      }
    }

    private void OnPlayerAimChanged (float aim)
    {
      // Both directions must be reached at least once, in any order and across separate calls;
      // progress is 0, 1 or 2 out of 2.
      if (CurrentStep == RGTutorial_StepId.MoveArrow_Task) {
        if (aim < -0.65f) {
          leftArrowHargetHit = true;
        }

        if (aim > 0.65f) {
          rightArrowHargetHit = true;
        }

        int progress = 0;
        if (leftArrowHargetHit) {
          progress++;
        }

        if (rightArrowHargetHit) {
          progress++;
        }

        OnTutorialStepProgress (CurrentStep, progress, 2);

        if (leftArrowHargetHit && rightArrowHargetHit) {
          ToggleStep (RGTutorial_StepId.BeforeAimingReturn_Delay);
        }
      }
    }

    private void OnZoneHitByBall (string zoneId)
    {
      // Zone ids are compared exactly; repeated hits on the same zone count once, so three
      // distinct zones are needed to finish part two.
      if (CurrentStep == RGTutorial_StepId.AimReturnHit_Task) {
        if (zoneId.Equals ("ZoneRight")) {
          isRightZoneHit = true;
        }

        if (zoneId.Equals ("ZoneCenter")) {
          isCenterZoneHit = true;
        }

        if (zoneId.Equals ("ZoneLeft")) {
          isLeftZoneHit = true;
        }

        int progress = 0;
        if (isRightZoneHit) {
          progress++;
        }

        if (isCenterZoneHit) {
          progress++;
        }

        if (isLeftZoneHit) {
          progress++;
        }

        OnTutorialStepProgress (CurrentStep, progress, 3);

        if (progress >= 3) {
          ToggleStep (RGTutorial_StepId.SecondPartFinished_Info);
        }
      }
      else if (CurrentStep == RGTutorial_StepId.PerformDrops_Task) {
        // Only DropZone hits count here, and every one counts, so three hits on that zone lead to
        // AfterDrops_Info.
        if (zoneId.Equals ("DropZone")) {
          returnsByPlayerNum++;
          OnTutorialStepProgress (CurrentStep, returnsByPlayerNum, 3);

          if (returnsByPlayerNum >= 3) {
            ToggleStep (RGTutorial_StepId.AfterDrops_Info);
          }
        }
      }
      else if (CurrentStep == RGTutorial_StepId.PerformLobs_Task) {
        // Only LobZone hits count; the third one leads to AfterLobs_Info, which completes part
        // four.
        if (zoneId.Equals ("LobZone")) {
          returnsByPlayerNum++;
          OnTutorialStepProgress (CurrentStep, returnsByPlayerNum, 3);

          if (returnsByPlayerNum >= 3) {
            ToggleStep (RGTutorial_StepId.AfterLobs_Info);
          }
        }
      }
    }

    private void ToggleStep (RGTutorial_StepId newStepId)
    {
      GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, "Tutorial", newStepId.ToString ());

      // Requesting the current step again logs an error and changes nothing; otherwise the old
      // step's end event fires before the step changes.
      if (newStepId == CurrentStep) {
        Debug.LogError ("FlowController is already on this step: " + newStepId.ToString (), this);
        return;
      }
      {
        OnTutorialStepEnd (CurrentStep);
      }
      CurrentStep = newStepId;

      // This (step, 0, 0) call comes first; the step-specific branch below then sends the real
      // target, e.g. (MoveArrow_Task, 0, 2).
      OnTutorialStepProgress (currentStep, 0, 0);
      // Reset the state timer
      stepTimer = 0;

      if (CurrentStep == RGTutorial_StepId.WaitingForInGameUIToAppear) {
        IsTutorialActive = true;
        // Zeroes the UI wait timer and the shared counter that Update and the first task rely on.
        waitingForUIToAppearTimer = 0;
        returnsByPlayerNum = 0;
      }
      else if (CurrentStep == RGTutorial_StepId.MoveTowardsTheBall_Task) {
        OnTutorialStepProgress (CurrentStep, 0, 5);
        returnsByPlayerNum = 0;
      }
      else if (CurrentStep == RGTutorial_StepId.ReturnTheBallXTimes_Task) {
        OnTutorialStepProgress (CurrentStep, 0, 3);
        returnsByPlayerNum = 0;
      }
      else if (CurrentStep == RGTutorial_StepId.MoveArrow_Task) {
        OnTutorialStepProgress (CurrentStep, 0, 2);
      }
      else if (CurrentStep == RGTutorial_StepId.AimReturnHit_Task) {
        OnTutorialStepProgress (CurrentStep, 0, 3);
        isLeftZoneHit = false;
        isCenterZoneHit = false;
        isRightZoneHit = false;
      }
      else if (currentStep == RGTutorial_StepId.FirstPartFinished_Info) {
        // Counters are zeroed only on the first completion of this part; finishing an already
        // completed part leaves them as they are.
        if (!RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted ()) {
          RGTutorial_PlayerPrefs.SetNumberOfMatchesWonAfterLastTutorial (0);
          RGTutorial_PlayerPrefs.SetNumberOfMatchesLostAfterLastTutorial (0);
        }

        RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted (true);
      }
      else if (currentStep == RGTutorial_StepId.SecondPartFinished_Info) {
        if (!RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted ()) {
          RGTutorial_PlayerPrefs.SetNumberOfMatchesWonAfterLastTutorial (0);
          RGTutorial_PlayerPrefs.SetNumberOfMatchesLostAfterLastTutorial (0);
        }

        RGTutorial_PlayerPrefs.SetIsSecondPartIsCompleted (true);
      }
      else if (CurrentStep == RGTutorial_StepId.PerformDrops_Task) {
        returnsByPlayerNum = 0;
        OnTutorialStepProgress (CurrentStep, 0, 3);
      }
      else if (CurrentStep == RGTutorial_StepId.PerformLobs_Task) {
        returnsByPlayerNum = 0;
        OnTutorialStepProgress (CurrentStep, 0, 3);
      }
      else if (currentStep == RGTutorial_StepId.AfterLobs_Info) {
        if (!RGTutorial_PlayerPrefs.GetIsFourthPartIsCompleted ()) {
          RGTutorial_PlayerPrefs.SetNumberOfMatchesWonAfterLastTutorial (0);
          RGTutorial_PlayerPrefs.SetNumberOfMatchesLostAfterLastTutorial (0);
        }

        RGTutorial_PlayerPrefs.SetIsFourthPartIsCompleted (true);
      }

      {
        // Begin is raised last, after counters, timers and flags are set, so listeners see the new
        // step's state.
        OnTutorialStepBegin (CurrentStep);
      }
    }
  }
}
