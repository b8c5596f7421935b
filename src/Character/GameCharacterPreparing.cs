/*
 * Drives a character through the approach to an incoming ball and produces the return that other
 * code reads through the public Return* properties. Init runs first for each approach. It stores
 * the anchor positions, shows the aiming scope unless an AI or tutorial condition suppresses it,
 * fixes the hitting side and rolls the AI hit timing. ReportBallPos is then fed each ball
 * position. It moves the character toward the meeting point, drives the preparation animation,
 * fires AI returns and emits tutorial joystick hints. Human returns come from joystick release
 * events subscribed in OnEnable. Both paths end in RequestReturnHitState, which fills power,
 * direction, hit type and accuracy and sets ReturnRequested.
 */
using Selrolor.WelnoNex.UI;
using System;
using UnityEngine;

namespace Selrolor.WelnoNex.Character
{
  public class GameCharacterPreparing : MonoBehaviour
  {
    private const float RED_ZONE_RETURN_ACCURACY = 0f;
    /// <summary>
    /// Accuracy given to a human release whose ball z lies within HIGHEST_ACCURACY_THRESHOLD of the
    /// ideal hit point. Any other release keeps 0.
    /// </summary>
    private const float GREEN_ZONE_RETURN_ACCURACY = 1f;

    /// <summary>
    /// Seconds left before the ball reaches the meeting point at which a hit counts as perfect.
    /// ReportBallPos multiplies it by ball velocity to get a distance: 0.3 s at 10 units/s puts the
    /// ideal point 3 units before the meeting point.
    /// </summary>
    private const float BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT = 0.3f;

    /// <summary>
    /// Half-width of the random window around the perfect-hit time for each AI mode. With these
    /// values at 0, Init's Random.Range(0.3 - 0, 0.3 + 0) gives the AI exactly 0.3 s.
    /// </summary>
    private const float MAX_TIME_LEFT_DEVIATION_HARD = 0f;
    private const float MAX_TIME_LEFT_DEVIATION_MEDIUM = 0f;
    private const float MAX_TIME_LEFT_DEVIATION_EASY = 0f;
    private const float MAX_TIME_LEFT_DEVIATION_TUTORIAL_EASY = 0f;

    /// <summary>
    /// Init maps the ball-to-character distance onto the scope range. At 5 or less the multiplier
    /// is 1.0 and at 20 or more it is 2.5. At 12.5, InverseLerp gives 0.5 and Lerp gives 1.75.
    /// </summary>
    private const float DIST_TO_BALL_TO_USE_MAX_RANGE = 20;
    private const float DIST_TO_BALL_TO_USE_MIN_RANGE = 5;
    private const float MIN_RANGE_MULTIPLIER = 1.0f;
    private const float MAX_RANGE_MULTIPLIER = 2.5f;

    /// <summary>
    /// AI hit-type rolls in ReportBallPos. A lob is tried only when the opponent's |z| is below 7,
    /// and a drop only when it is above 13.39. Each roll compares a uniform 0–1 value against the
    /// chance.
    /// </summary>
    private const float LOB_HIT_CHANCE = 0.25f;
    private const float DROP_HIT_CHANCE = 0.05f;
    private const float MAX_OPPONENT_DIST_TO_NET_FOR_DROP = 13.39f;
    private const float MAX_OPPONENT_DIST_TO_NET_FOR_LOB = 7f;

    /// <summary>
    /// Scatter radius for AI return targets. It grows by 1 per AI return up to 3 and is reset to 0
    /// through ResetAiReturNoiseFactor.
    /// </summary>
    private const float AI_RETURN_NOISE_STEP = 1f;
    private const float AI_RETURN_NOISE_MAX = 3f;

    private const float HIGHEST_ACCURACY_THRESHOLD = 0.45f;
    /// <summary>
    /// Scales player lob and drop power by ball speed. At velocity 5 or less the power is
    /// unchanged, at 15 or more it is multiplied by 0.3, and at 10 by 0.65.
    /// </summary>
    private const float BALL_SPEED_FOR_MIN_POWER_FACTOR = 5;
    private const float BALL_SPEED_FOR_MAX_POWER_FACTOR = 15;
    private const float MIN_DROP_LOB_POWER_FACTOR = 0.3f;

    /// <summary>
    /// Sideways shift along transform.right from the meeting point to where the character stands.
    /// The forehand value is used when the meeting point lies on the right side, the backhand value
    /// otherwise.
    /// </summary>
    private const float FOREHAND_HIT_OFFSET_X = -1.5f;
    private const float BACKHAND_HIT_OFFSET_X = +1.1f;
    /// <summary>
    /// When the AI is within 7 of the net in z, a 30% drop roll overrides any lob or drop chosen
    /// before it.
    /// </summary>
    private const float DROP_HIT_CHANCE_IF_NEXT_TO_NET = 0.3f;
    private const float MAX_DIST_TO_NET_FOR_DROP_HIT = 7.0f;

    private AiMode aiMode;
    private NetworkedBallManager ballManager;
    private ScreenJoystick screenJoystick;
    private GameCharacterAnimationController animationController;
    /// <summary>
    /// startPos, ballStartPos and meetingPoint are set only by Init and anchor the interpolation in
    /// ReportBallPos. lastBallPos and idealBallPosToMakeHit are refreshed by every ReportBallPos
    /// and read on joystick release.
    /// </summary>
    private Vector3 startPos = Vector3.zero;
    private Vector3 ballStartPos = Vector3.zero;
    private Vector3 meetingPoint = Vector3.zero;
    private Vector3 lastBallPos = Vector3.zero;
    private Vector3 idealBallPosToMakeHit = Vector3.zero;
    private Vector3 opponentPos = Vector3.zero;
    private bool isLocalRightSide = false;
    private float aiReturnNoiseFactor = 0f;
    /// <summary>
    /// Time-left threshold below which the AI fires its return. Init rolls it again for each
    /// approach.
    /// </summary>
    private float ballTimeToMakeAiHit = BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT;

    /// <summary>
    /// Aiming sight for human players. While it is visible, its arrow direction becomes the return
    /// direction.
    /// </summary>
    [SerializeField]
    private WorldSpaceSight worldSpaceScope;

    /// <summary>
    /// Optional power bar. While it is visible, its current value becomes the human return power.
    /// </summary>
    [SerializeField]
    private PlayerPowerBar powerBar;

    private Selrolor.WelnoNex.Tutorial.RGTutorial_EventHook tutorialEventHook;

    /// <summary>
    /// Once true, no further return is requested. Init, OnEnable and OnDisable clear it.
    /// </summary>
    public bool ReturnRequested
    {
      get;
      private set;
    }

    public Vector3 ReturnDirection
    {
      get;
      private set;
    }

    public float ReturnPower
    {
      get;
      private set;
    }

    /// <summary>
    /// AI returns always carry 0 here; human returns carry 0 or 1.
    /// </summary>
    public float ReturnAccuracy
    {
      get;
      private set;
    }

    public Vector3 PostReturnInertia
    {
      get;
      private set;
    }

    public BallHitType ReturnHitType
    {
      get;
      private set;
    }

    public bool ReturnIsRightSide
    {
      get;
      private set;
    }

    /// <summary>
    /// Any mode other than AiMode.None makes the character AI-controlled.
    /// </summary>
    public bool IsAi
    {
      get
      {
        return aiMode != AiMode.None;
      }
    }

    public void EnableAiMode(AiMode mode)
    {
      aiMode = mode;
    }

    private CourtZones courtZones;

    /// <summary>
    /// Passed to RelativePosToPlayer to size the racket's front and back reach when the joystick is
    /// released.
    /// </summary>
    private float racketRangeFactor;

    /// <summary>
    /// Set and cleared by tutorial pause and resume events. A touch in solo mode at saga level 0
    /// while paused requests a resume.
    /// </summary>
    private bool isPaused = false;

    private void OnTutorialRequestsPauseReaction()
    {
      isPaused = true;
    }

    private void OnTutorialRequestsResumeReaction()
    {
      isPaused = false;
    }

    public void SetRacketRangeFactor(float factor)
    {
      racketRangeFactor = factor;
    }

    /// <summary>
    /// leftX, rightX and backZ serve only to place the scope relative to the court.
    /// </summary>
    public void Init(Vector3 characterStartPos, Vector3 ballStartPos, Vector3 meetingPoint, float leftX, float rightX, float backZ)
    {
      startPos = characterStartPos;
      this.ballStartPos = ballStartPos;
      this.meetingPoint = meetingPoint;

      ReturnRequested = false;

      Vector3 ballPos2D = new Vector3(ballStartPos.x, 0, ballStartPos.z);
      Vector3 myPos2D = new Vector3(characterStartPos.x, 0, characterStartPos.z);
      float distBall2Me = (ballPos2D - myPos2D).magnitude;
      float powerTowerDistToUseMaxRange = Mathf.InverseLerp(DIST_TO_BALL_TO_USE_MIN_RANGE, DIST_TO_BALL_TO_USE_MAX_RANGE, distBall2Me);

      float scopeRange = Mathf.Lerp(MIN_RANGE_MULTIPLIER, MAX_RANGE_MULTIPLIER, powerTowerDistToUseMaxRange);
      // Maps meeting x from [leftX, rightX] onto [-1, 1]. With leftX -4, rightX 4 and x 2,
      // InverseLerp gives 0.75 and the offset is 0.5. The vertical offset maps z from -backZ to 0
      // onto 0–1.
      float scopeHorizontalOffset = (Mathf.InverseLerp(leftX, rightX, meetingPoint.x) - 0.5f) * 2f;
      float scopeVerticalOffset = Mathf.InverseLerp(-backZ, 0, meetingPoint.z);

      // The scope stays hidden when any check below sets this flag. The checks are an AI
      // character, the ReturnTheBallXTimes tutorial step, an unfinished second tutorial part while
      // no tutorial is active, or solo mode at saga level 0.
      bool isTutorialPornTraining = false;

      if (IsAi)
      {
        isTutorialPornTraining = true;
      }

      if ( tutorialEventHook 
        && tutorialEventHook.StateInfo != null 
        && tutorialEventHook.StateInfo.IsTutorialActive)
      {
        if (tutorialEventHook.StateInfo.CurrentStep == Tutorial.RGTutorial_StepId.ReturnTheBallXTimes_Task)
        {
          isTutorialPornTraining = true;
        }
      }
      else if (!Tutorial.RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted())
      {
        isTutorialPornTraining = true;
      }

      if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
      {
        isTutorialPornTraining = true;
      }

      if (!isTutorialPornTraining && worldSpaceScope)
      {
        worldSpaceScope.Show(meetingPoint, scopeRange, scopeHorizontalOffset, scopeVerticalOffset);
      }

      // The side is fixed for the whole approach. It selects the forehand or backhand animation,
      // the stance offset and ReturnIsRightSide.
      isLocalRightSide = RelativePosToPlayer.IsRightSideOfPlayer(characterStartPos, this.transform.forward, meetingPoint);
      ReturnIsRightSide = isLocalRightSide;

      if (IsAi)
      {
        float maxDeviation = 0f;
        switch (aiMode)
        {
          case AiMode.Hard:
            maxDeviation = MAX_TIME_LEFT_DEVIATION_HARD;
            break;
          case AiMode.Medium:
            maxDeviation = MAX_TIME_LEFT_DEVIATION_MEDIUM;
            break;
          case AiMode.Easy:
            maxDeviation = MAX_TIME_LEFT_DEVIATION_EASY;
            break;
          case AiMode.TutorialEasy:
            maxDeviation = MAX_TIME_LEFT_DEVIATION_TUTORIAL_EASY;
            break;
          default:
            // An unknown mode only logs, and the deviation stays 0.
            Debug.LogError("Unknown ai mode: " + aiMode.ToString());
            break;
        }
        ballTimeToMakeAiHit = UnityEngine.Random.Range(BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT - maxDeviation, BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT + maxDeviation);
      }
    }

    public void AssignCourtZones(CourtZones courtZones)
    {
      this.courtZones = courtZones;
    }

    public void ReportOpponentPos(Vector3 opponentPos)
    {
      this.opponentPos = opponentPos;
    }

    /// <summary>
    /// ballStartHorPos and ballTargetHorPos describe the ball's horizontal flight and go to
    /// MeetingPointCalculator. ballCurrentPos is the live position.
    /// </summary>
    public void ReportBallPos(Vector3 ballStartHorPos, Vector3 ballTargetHorPos, Vector3 ballCurrentPos)
    {
      lastBallPos = ballCurrentPos;

      Vector3 currentBallPos2D = new Vector3(ballCurrentPos.x, 0f, ballCurrentPos.z);
      Vector3 toMeetingPoint = meetingPoint - currentBallPos2D;
      float distToMeetingPoint = toMeetingPoint.magnitude;
      // Assumes constant speed along the straight horizontal line to the meeting point. For
      // example, 6 units at velocity 12 gives 0.5 s.
      float timeLeftToMeetingPoint = distToMeetingPoint / ballManager.BallVelocity;

      // The ideal point lies on the ball's path, BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT worth of
      // travel short of the meeting point.
      idealBallPosToMakeHit = meetingPoint - (toMeetingPoint.normalized * BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT * ballManager.BallVelocity);
      // Three blue lines mark the ideal point in the Scene view.
      Debug.DrawLine(idealBallPosToMakeHit, idealBallPosToMakeHit + Vector3.up * 10f + Vector3.left * 5f, Color.blue);
      Debug.DrawLine(idealBallPosToMakeHit, idealBallPosToMakeHit + Vector3.up * 10f, Color.blue);
      Debug.DrawLine(idealBallPosToMakeHit, idealBallPosToMakeHit + Vector3.up * 10f + Vector3.right * 5f, Color.blue);

      if (!IsAi)
      {
        GameEventsHub.ReturnAidShow.Invoke(currentBallPos2D.z, idealBallPosToMakeHit.z);
      }

      if (!ReturnRequested)
      {
        // Preparation runs only until a return is requested, and only while the ball is in front
        // of the character.
        if (RelativePosToPlayer.IsInFrontOfPlayer(this.transform.position, this.transform.right, ballCurrentPos))
        {
          // Progress is 0 at the ball's start z and 1 at the character's start z. For example,
          // with the ball starting at z 10, the character at -10 and the ball now at 0,
          // |(0-10)/(-20)| gives 0.5. The clamp stops any overshoot.
          float transitionStepValue = Mathf.Abs((ballCurrentPos.z - ballStartPos.z) / (startPos.z - ballStartPos.z));
          transitionStepValue = Mathf.Clamp(transitionStepValue, 0, 1f);

          if (isLocalRightSide)
          {
            animationController.SetRegularForehandPreparationHit(transitionStepValue);
          }
          else
          {
            animationController.SetRegularBackhandPreparationHit(transitionStepValue);
          }

          // This local variable shadows the field. The Init meeting point stays unchanged, and the
          // recomputed point only places the character.
          Vector3 meetingPoint;
          Vector3 ballCurrentPos2D = new Vector3(ballCurrentPos.x, 0, ballCurrentPos.z);
          bool getMeetingPointSuccess = MeetingPointCalculator.GetMeetingPoint(ballStartHorPos, ballTargetHorPos, ballCurrentPos2D, this.transform.position, this.transform.right, out meetingPoint);
          if (getMeetingPointSuccess)
          {
            Vector3 idealPoint = meetingPoint + (this.transform.right * (isLocalRightSide ? FOREHAND_HIT_OFFSET_X : BACKHAND_HIT_OFFSET_X));
            // Lerps from the fixed startPos rather than the current position, so the position
            // depends only on progress. If the calculator fails, the character stays where it is.
            this.transform.position = Vector3.Lerp(startPos, idealPoint, transitionStepValue);
          }

          // The AI hits as soon as the time left drops below its threshold. ReturnRequested then
          // prevents a second hit.
          if (IsAi && timeLeftToMeetingPoint < ballTimeToMakeAiHit)
          {
            BallHitType preferredHitType = BallHitType.None;
            if (Mathf.Abs(opponentPos.z) < MAX_OPPONENT_DIST_TO_NET_FOR_LOB && UnityEngine.Random.Range(0f, 1f) <= LOB_HIT_CHANCE)
            {
              preferredHitType = BallHitType.Lob;
            }
            else if (Mathf.Abs(opponentPos.z) > MAX_OPPONENT_DIST_TO_NET_FOR_DROP && UnityEngine.Random.Range(0f, 1f) <= DROP_HIT_CHANCE)
            {
              preferredHitType = BallHitType.Drop;
            }

            if (Mathf.Abs(this.transform.position.z) < MAX_DIST_TO_NET_FOR_DROP_HIT && UnityEngine.Random.Range(0f, 1f) <= DROP_HIT_CHANCE_IF_NEXT_TO_NET)
            {
              preferredHitType = BallHitType.Drop;
            }

            // When the incoming ball's hit type is None, a drop becomes Regular.
            if (ballManager.CurrentHitType == BallHitType.None && preferredHitType == BallHitType.Drop) //dont allow by default
            {
              preferredHitType = BallHitType.Regular;
            }

            float accuracy = 0f;
            RequestReturnHitState(accuracy, preferredHitType);
          }
        }
      }

      // Hints go only to humans, and only while the ball and character are on the same side of z
      // 0, where the product of their z values is positive.
      if (!IsAi && PressHoldReleaseTutorialShouldBeEnabled())
      {
        if (lastBallPos.z * this.transform.position.z > 0f)
        {
          if (timeLeftToMeetingPoint > BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT) 
          {
            // Progress from z 0 to the ideal z. With ideal z -6 and the ball at -3, it gives 0.5.
            float timeProgress = Mathf.InverseLerp(0, idealBallPosToMakeHit.z, lastBallPos.z);

            GameEventsHub.OnTutorialJoystickHoldTime.Invoke(timeProgress);
          }
          else
          {
            // Between 0.15 and 0.3 s left is the release window, and in solo mode at saga level 0
            // the game pauses here until a touch. Under 0.15 s the hint is hidden.
            if (timeLeftToMeetingPoint > BALL_TIME_LEFT_TO_MAKE_PERFECT_HIT / 2f)
            {
              if (!ReturnRequested && InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
              {
                GameEventsHub.OnTutorialRequestsPause.Invoke();
              }

              GameEventsHub.OnTutorialJoystickReleaseTime.Invoke();
            }
            else
            {
              GameEventsHub.OnTutorialJoystickHideTime.Invoke();
            }
          } 
        }
      }
    }

    /// <summary>
    /// Finds the joystick and ball manager scene-wide and the animation controller and tutorial
    /// hook on this object. OnEnable and ReportBallPos rely on them.
    /// </summary>
    private void Awake()
    {
      screenJoystick = GameObject.FindObjectOfType<ScreenJoystick>();
      animationController = GetComponent<GameCharacterAnimationController>();
      ballManager = GameObject.FindObjectOfType<NetworkedBallManager>();
      tutorialEventHook = GetComponent<Tutorial.RGTutorial_EventHook>();
    }

    /// <summary>
    /// These subscriptions pair with the removals in OnDisable, so the handlers run only while the
    /// component is enabled.
    /// </summary>
    private void OnEnable()
    {
      ReturnRequested = false;
      if (screenJoystick)
      {
        screenJoystick.OnTouch += OnScreenJoystickTouch;
        screenJoystick.OnValueChanged += OnScreenJoystickValueChange;
        screenJoystick.OnRelease += OnScreenJoystickRelease;
      }

      GameEventsHub.OnTutorialRequestsPause.AddListener(OnTutorialRequestsPauseReaction);
      GameEventsHub.OnTutorialRequestsResume.AddListener(OnTutorialRequestsResumeReaction);
    }

    /// <summary>
    /// Ends the preparation phase by hiding hints, the scope and the power bar, and clearing the
    /// request.
    /// </summary>
    private void OnDisable()
    {
      GameEventsHub.ReturnAidHide.Invoke();

      GameEventsHub.OnTutorialJoystickHideTime.Invoke();

      ReturnRequested = false;

      if (worldSpaceScope)
      {
        worldSpaceScope.Hide();
      }

      if (powerBar)
      {
        powerBar.Hide();
      }

      if (screenJoystick)
      {
        screenJoystick.OnTouch -= OnScreenJoystickTouch;
        screenJoystick.OnValueChanged -= OnScreenJoystickValueChange;
        screenJoystick.OnRelease -= OnScreenJoystickRelease;
      }

      GameEventsHub.OnTutorialRequestsPause.RemoveListener(OnTutorialRequestsPauseReaction);
      GameEventsHub.OnTutorialRequestsResume.RemoveListener(OnTutorialRequestsResumeReaction);
    }

    private void OnScreenJoystickTouch()
    {
      if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0
        && isPaused)
      {
        GameEventsHub.OnTutorialRequestsResume.Invoke();
      }
    }

    /// <summary>
    /// The joystick's x steers the scope only until a return is requested.
    /// </summary>
    private void OnScreenJoystickValueChange(Vector3 direction)
    {
      if (IsAi)
      {
        return;
      }
      
      if (!ReturnRequested && worldSpaceScope)
      {
        worldSpaceScope.SetLeftRightAim(direction.x);
      }
    }

    private void OnScreenJoystickRelease()
    {
      if (IsAi)
      {
        return;
      }

      if (!ReturnRequested)
      {
        // Reach is measured along z only. Front or back range is chosen by whether the ball is in
        // front.
        float distBetweenMeAndBall = Mathf.Abs(this.transform.position.z - lastBallPos.z);
        bool canReachToBall = false;
        float racketRange = 0f;
        if (RelativePosToPlayer.IsInFrontOfPlayer(this.transform.position, this.transform.right, lastBallPos))
        {
          racketRange = RelativePosToPlayer.GetRacketFrontRange(racketRangeFactor);
        }
        else 
        {
          racketRange = RelativePosToPlayer.GetRacketBackRange(racketRangeFactor);
        }
        // Reach gates only the smash choice. An out-of-reach release still returns with the
        // default hit type.
        canReachToBall = distBetweenMeAndBall <= racketRange;

        BallHitType preferredHitType = BallHitType.None;
        if (canReachToBall)
        {
          // Without a visible power bar the power counts as full, so the smash test can still
          // pass.
          float powerValue = 1f;
          if (powerBar && powerBar.IsVisible())
          {
            powerValue = powerBar.CurrentValue;
          }


          if (powerValue >= 0.5f)
          {
            // A smash needs power of at least 0.5, the character within 5 of the net in z, and the
            // ball on its right side.
            if (Mathf.Abs(this.transform.position.z) < 5f && RelativePosToPlayer.IsRightSideOfPlayer(this.transform.position, this.transform.forward, lastBallPos))
            {
              preferredHitType = BallHitType.Smash;
            }
          }
        }

        // For example, with the ball at z -5.7 and the ideal at -6, the gap 0.3 is under 0.45, so
        // accuracy becomes 1.
        float ballDistFromIdealToHit = Mathf.Abs(lastBallPos.z - idealBallPosToMakeHit.z);
        float timeAccuracy = 0f;
        if (Mathf.Abs(ballDistFromIdealToHit) < HIGHEST_ACCURACY_THRESHOLD)
        {
          timeAccuracy = GREEN_ZONE_RETURN_ACCURACY;
        }
        else
        {
          // In solo mode at saga level 0, a release outside the green zone pauses the game and
          // returns without hitting. A green release resumes the game and hits.
          if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
          {
            GameEventsHub.OnTutorialRequestsPause.Invoke();
            return;
          }
        }

        if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
        {
          GameEventsHub.OnTutorialRequestsResume.Invoke();
        }

        RequestReturnHitState(timeAccuracy, preferredHitType);
      }
    }

    /// <summary>
    /// Shared end of both AI and human returns. It fills the Return* properties, then marks the
    /// request and hides the aiming UI.
    /// </summary>
    private void RequestReturnHitState(float hitAccuracy, BallHitType preferredHitType)
    {
      if (IsAi)
      {
        ReturnPower = GetReturnPowerByAiMode.Do(aiMode);

        if (preferredHitType != BallHitType.None)
        {
          ReturnHitType = preferredHitType;
        }
        else
        {
          ReturnHitType = BallHitType.Regular;
        }

        // The AI aims at a random point within the noise radius around the origin, flattened to y
        // 0. The first return after a reset, with noise 0, aims at the origin itself.
        Vector3 randomTurnVector = UnityEngine.Random.insideUnitSphere * aiReturnNoiseFactor;
        randomTurnVector.y = 0;
        ReturnDirection = randomTurnVector - this.transform.position;
        aiReturnNoiseFactor = Mathf.Min(aiReturnNoiseFactor + AI_RETURN_NOISE_STEP, AI_RETURN_NOISE_MAX);
      }
      else
      {
        if (powerBar && powerBar.IsVisible())
        {
          ReturnPower = powerBar.CurrentValue;
        }
        else
        {
          // Without a visible power bar, human power is random in 0.85–1.
          ReturnPower = UnityEngine.Random.Range(0.85f, 1f);
        }

        if (screenJoystick)
        {
          if (worldSpaceScope.IsVisible())
          {
            ReturnDirection = worldSpaceScope.ArrowDirection;
          }
          else
          {
            // Defaults to aiming at the origin. With court zones, Random.Range(0, 2) yields 0 or
            // 1, which picks the left or right target line, and a random point along that line is
            // chosen.
            ReturnDirection = Vector3.zero - this.transform.position;
            if (courtZones != null)
            {
              if (UnityEngine.Random.Range(0, 2) == 0)
              {
                Vector3 randomPointOnLine = Vector3.Lerp(courtZones.LeftAutoReturnTargetFrom, courtZones.LeftAutoReturnTargetTo, UnityEngine.Random.Range(0f, 1f));
                ReturnDirection = randomPointOnLine - this.transform.position;
              }
              else
              {
                Vector3 randomPointOnLine = Vector3.Lerp(courtZones.RightAutoReturnTargetFrom, courtZones.RightAutoReturnTargetTo, UnityEngine.Random.Range(0f, 1f));
                ReturnDirection = randomPointOnLine - this.transform.position;
              }
            }

            if (tutorialEventHook
              && tutorialEventHook.StateInfo != null
              && tutorialEventHook.StateInfo.IsTutorialActive
              && tutorialEventHook.StateInfo.CurrentStep == Tutorial.RGTutorial_StepId.ReturnTheBallXTimes_Task
              )
            {
              // During the ReturnTheBallXTimes step, the return goes straight along the
              // character's forward direction.
              ReturnDirection = this.transform.forward;
            }
          }

          if (preferredHitType != BallHitType.None)
          {
            ReturnHitType = preferredHitType;
          }
          else
          {
            // Without a preferred type, the hit type comes from the joystick's unclamped value.
            ReturnHitType = BallHitTypeDetector.DetectTypeOfReturnHit(screenJoystick.LastUnclampedValue);
          }

          bool isTutorial = false;

          if (tutorialEventHook
            && tutorialEventHook.StateInfo != null
            && tutorialEventHook.StateInfo.IsTutorialActive)
          {
            isTutorial = true;
          }

          // Outside tutorials, a drop against a ball whose hit type is None becomes Regular.
          if (!isTutorial && ballManager.CurrentHitType == BallHitType.None && ReturnHitType == BallHitType.Drop)
          {
            ReturnHitType = BallHitType.Regular;
          }



          if (ReturnHitType == BallHitType.Lob || ReturnHitType == BallHitType.Drop)
          {
            float reverseLerpValue = Mathf.InverseLerp(BALL_SPEED_FOR_MIN_POWER_FACTOR, BALL_SPEED_FOR_MAX_POWER_FACTOR, ballManager.BallVelocity);
            float lerpValue = Mathf.Lerp(1f, MIN_DROP_LOB_POWER_FACTOR, reverseLerpValue);
            ReturnPower = ReturnPower * lerpValue;
          }
        }
      }
      // Accuracy and the request flag are set last, after all other Return* values are final.
      ReturnAccuracy = hitAccuracy;
      ReturnRequested = true;

      if (worldSpaceScope)
      {
        worldSpaceScope.Hide();
      }

      if (powerBar)
      {
        powerBar.Hide();
      }
    }

    public void ResetAiReturNoiseFactor()
    {
      aiReturnNoiseFactor = 0;
    }

    /// <summary>
    /// True in solo mode at saga level 0 or when PressHoldReleaseTutorial asks for it. During an
    /// active tutorial it is true except in the listed drop and lob steps. Otherwise it is false.
    /// </summary>
    private bool PressHoldReleaseTutorialShouldBeEnabled()
    {
      if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
      {
        return true;
      }

      if (PressHoldReleaseTutorial.ShouldBeEnabled())
      {
        return true;
      }

      if (tutorialEventHook
        && tutorialEventHook.StateInfo != null
        && tutorialEventHook.StateInfo.IsTutorialActive)
      {
        if (tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.FourthPartWelcome_Info
          || tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.HowToShort_Info
          || tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.PerformDrops_Task
          || tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.AfterDrops_Info
          || tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.HowToLob_Info
          || tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.PerformLobs_Task
          || tutorialEventHook.StateInfo.CurrentStep == Selrolor.WelnoNex.Tutorial.RGTutorial_StepId.AfterLobs_Info)
        {
          return false;
        }
        else
        {
          return true;
        }
      }

      return false;
    }
  }
}
