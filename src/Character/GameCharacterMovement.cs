/*
 * Moves a court character each frame by steering a velocity-like inertia vector toward a
 * direction, braking it when there is no direction, capping its speed and clamping the result
 * inside the court's movement zone. Every frame, Update runs UpdateControls to pick a direction,
 * then UpdateMovement to integrate inertia, then forwards the normalized inertia to the animation
 * controller. EnableAIMode must come before Init so that Init sees the AI flag, and Init must run
 * after Awake because it reads the ball manager that Awake finds. Tutorial events can pause the
 * whole update, and active tutorial steps can pin or ease the character to fixed spots.
 */
using UnityEngine;
using Selrolor.WelnoNex.UI;
using Selrolor.WelnoNex.Tutorial;

namespace Selrolor.WelnoNex.Character
{
    public class GameCharacterMovement : MonoBehaviour
    {
        public bool IsAiEnabled { get { return isAi; } }
        public void EnableAIMode(AiMode aiMode)
        {
            isAi = true;
            this.aiMode = aiMode;
        }
        public Vector3 Inertia { get { return movementInertia; } }
        public Vector3 Direction { get { return movementDirection; } }
        /// <summary>
        /// True for an AI character, or for a human character when a joystick was found and is
        /// currently pressed.
        /// </summary>
        public bool IsUnderControl { get { return isAi || (screenJoystick && screenJoystick.IsPressed); } }

        private bool isAi = false;
        private AiMode aiMode;
        private static readonly float TUTORIAL_EASY_MAX_INERTIA_MAGNITUDE = 2f;
        private static readonly float EASY_MAX_INERTIA_MAGNITUDE = 2.25f;
        private static readonly float MEDIUM_MAX_INERTIA_MAGNITUDE = 2.7f;
        private static readonly float HARD_MAX_INERTIA_MAGNITUDE = 3.45f;
        private static readonly float PLAYER_MAX_INERTIA_MAGNITUDE = 4f;
        private static readonly float TUTORIAL_EASY_MOVEMENT_FORCE = 70f;
        private static readonly float EASY_MOVEMENT_FORCE = 70f;
        private static readonly float MEDIUM_MOVEMENT_FORCE = 70f;
        private static readonly float HARD_MOVEMENT_FORCE = 70f;
        private static readonly float PLAYER_MOVEMENT_FORCE = 50f;
        private static readonly float MIN_INTERTIA_MAGNITUDE = 0.5f;
        private static readonly float BRAKING_FORCE = 15f;
        private static readonly float MIN_DIR_MAGNITUDE_TO_START_MOVING = 0.01f;
        private static readonly float JOYSTICK_VALUE_MAGNITUTE_AUTOMOVEMENT_TRHESHOLD = 0.25f;
        private static readonly float AUTO_MOVEMENT_SNAP_DIST = 0.5f;
        /// <summary>
        /// Always true, so UpdateControls takes the MoveToPoint(defaultPos) path for human
        /// characters as well.
        /// </summary>
        private bool IsAutoMovementMode { get { return true; } }
        private CourtZones courtZones;
        private ScreenJoystick screenJoystick;
        private GameCharacterAnimationController animationController;
        private NetworkedBallManager ballManager;
        /// <summary>
        /// Current velocity in units per second, built up by movement force and braking in
        /// UpdateMovement and capped at GetMaxInertiaMagnitude.
        /// </summary>
        private Vector3 movementInertia = Vector3.zero;
        /// <summary>
        /// Unit vector, or zero, set through MoveInDirection; a magnitude below
        /// MIN_DIR_MAGNITUDE_TO_START_MOVING counts as no input and triggers braking.
        /// </summary>
        private Vector3 movementDirection = Vector3.zero;
        /// <summary>
        /// Target point that auto movement steers toward; Init or SetDefaultPos replaces it.
        /// </summary>
        private Vector3 defaultPos = Vector3.zero;
        private bool isPlayerA;

        private const float HARD_AI_DELAY = 0f;
        private const float MEDIUM_AI_DELAY = 0f;
        private const float EASY_AI_DELAY = 0f;
        private const float TUTORIAL_EASY_AI_DELAY = 0f;

        private float delayTimeLeft = -1f;

        private RGTutorial_EventHook tutorialEventHook = null;

        private bool isPaused = false;
        private void OnTutorialRequestsPauseReaction()
        {
            isPaused = true;
        }
        private void OnTutorialRequestsResumeReaction()
        {
            isPaused = false;
        }

        /// <summary>
        /// Resets the per-round state. The AI branch reads ballManager, so Awake must already have
        /// run. UpdateMovement reads courtZones, which only this method assigns.
        /// </summary>
        public void Init(CourtZones courtZones, Vector3 defaultPos, Vector3 startInertia, bool isPlayerA)
        {
            this.courtZones = courtZones;
            this.defaultPos = defaultPos;
            this.movementInertia = startInertia;
            this.movementDirection = Vector3.zero;
            this.isPlayerA = isPlayerA;
            // Only runs if EnableAIMode was called before Init.
            if (isAi)
            {
                delayTimeLeft = 0f;
                switch (aiMode)
                {
                    case AiMode.TutorialEasy:
                        {
                            delayTimeLeft = TUTORIAL_EASY_AI_DELAY;
                        }
                        break;
                    case AiMode.Easy:
                        {
                            delayTimeLeft = EASY_AI_DELAY;
                        }
                        break;
                    case AiMode.Medium:
                        {
                            delayTimeLeft = MEDIUM_AI_DELAY;
                        }
                        break;
                    case AiMode.Hard:
                        {
                            delayTimeLeft = HARD_AI_DELAY;
                        }
                        break;
                    default:
                        {
                            // An unknown mode is only logged and keeps the delay at 0.
                            Debug.LogError("Unknown AI-mode state: " + aiMode.ToString());
                        }
                        break;
                }
                // When the ball belongs to this side, the delay is forced to 0.
                if (ballManager.IsBallForPlayer(isPlayerA))
                {
                    delayTimeLeft = 0f;
                }
            }
        }

        public void SetDefaultPos(Vector3 defaultPos)
        {
            this.defaultPos = defaultPos;
        }
        public Vector3 GetDefaultPos()
        {
            return defaultPos;
        }

        void Awake()
        {
            // Looked up once from the whole scene, so every character shares the same joystick and
            // ball manager.
            screenJoystick = FindObjectOfType<ScreenJoystick>();
            animationController = GetComponent<GameCharacterAnimationController>();
            ballManager = FindObjectOfType<NetworkedBallManager>();

            tutorialEventHook = GetComponent<RGTutorial_EventHook>();
        }

        void OnEnable()
        {
            // Clears leftover speed so a re-enabled character starts at rest.
            movementInertia = Vector3.zero;

            if (tutorialEventHook)
            {
                tutorialEventHook.OnStepBegin.AddListener(OnTutorialStepBegin);
            }

            // These subscriptions are paired with the removals in OnDisable, so re-enabling does
            // not stack duplicate handlers on the shared hub.
            GameEventsHub.OnTutorialRequestsPause.AddListener(OnTutorialRequestsPauseReaction);
            GameEventsHub.OnTutorialRequestsResume.AddListener(OnTutorialRequestsResumeReaction);
        }
        void OnDisable()
        {
            if (tutorialEventHook)
            {
                tutorialEventHook.OnStepBegin.RemoveListener(OnTutorialStepBegin);
            }

            GameEventsHub.OnTutorialRequestsPause.RemoveListener(OnTutorialRequestsPauseReaction);
            GameEventsHub.OnTutorialRequestsResume.RemoveListener(OnTutorialRequestsResumeReaction);
        }

        void Update()
        {
            // While paused, neither the movement nor the animation value is updated, so the
            // character freezes mid-motion.
            if (isPaused)
            {
                return;
            }

            UpdateControls();
            UpdateMovement();

            if (animationController)
            {
                // Sends inertia as a fraction of the cap, e.g. a player with inertia magnitude 2
                // against a cap of 4 sends 0.5.
                animationController.SetMovement(movementInertia / GetMaxInertiaMagnitude());
            }
        }

        private void UpdateControls()
        {
            if (isAi)
            {
                MoveToPoint(defaultPos);
            }
            else if (IsAutoMovementMode)
            {
                MoveToPoint(defaultPos);
            }
            else
            {
                // Joystick path: InverseLerp maps a magnitude of 0.25 or less to 0, 0.625 to 0.5
                // and 1 to 1. A small stick deflection therefore gives a zero direction and lets
                // the character brake.
                Vector3 inputValue = screenJoystick.LastClampedValue;
                float clampedMagFactor = Mathf.InverseLerp(JOYSTICK_VALUE_MAGNITUTE_AUTOMOVEMENT_TRHESHOLD, 1f, inputValue.magnitude);
                inputValue *= clampedMagFactor;
                if (inputValue.magnitude > 1f)
                {
                    inputValue.Normalize();
                }
                MoveInDirection(inputValue);
            }
        }
        private void UpdateMovement()
        {
            if (isAi == false)
            {
                // The human character's preview movement is overridden during the listed tutorial
                // steps.
                if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
                {
                    // Disable player character preview movemevent for the initial hit phase of these tutorial steps.
                    if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.ReturnTheBallXTimes_Task
                        || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.BeforeAimingReturn_Delay
                        || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.AimReturnHit_Task
                        || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveArrow_Task
                        || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformDrops_Task
                        || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformLobs_Task)
                    {
                        // Target for the opponent's side; negating z mirrors it to (-2, 0, -12.5)
                        // for player A.
                        Vector3 prePracticePosition = new Vector3(-2, 0, 12.5f);
                        if (isPlayerA)
                        {
                            prePracticePosition.z *= -1;
                        }
                        // Eases toward the target by about 8% per frame at 60 fps (0.0167 * 5).
                        // Inertia is zeroed so that normal movement does not resume with stale
                        // speed.
                        transform.position = Vector3.Lerp(transform.position, prePracticePosition, Time.deltaTime * 5f);
                        movementDirection = Vector3.zero;
                        movementInertia = Vector3.zero;
                        return;
                    }
                }
            }
            else
            {
                if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
                {
                    // During an active tutorial the AI is pinned each frame at z -12 for player A
                    // or 12 otherwise, with no motion.
                    transform.position = new Vector3(0, 0, (isPlayerA ? -12f : 12f));
                    movementDirection = Vector3.zero;
                    movementInertia = Vector3.zero;
                    return;
                }
            }

            if (movementDirection.magnitude >= MIN_DIR_MAGNITUDE_TO_START_MOVING)
            {
                // Acceleration integration: the player force of 50 at 60 fps adds about 0.83 per
                // frame along the direction.
                movementInertia += movementDirection * GetMovementForce() * Time.deltaTime;
            }
            else
            {
                // Braking pushes against the current velocity at 15 units per second squared,
                // about 0.25 per frame at 60 fps. For zero inertia the normalized vector is zero,
                // so nothing changes.
                Vector3 brakeDirection = -movementInertia.normalized;
                if (brakeDirection.magnitude > 1f)
                {
                    brakeDirection.Normalize();
                }
                movementInertia += brakeDirection * BRAKING_FORCE * Time.deltaTime;
            }
            // Caps speed while keeping its heading, e.g. inertia (5, 0, 0) for a player becomes
            // (4, 0, 0).
            if (movementInertia.magnitude > GetMaxInertiaMagnitude())
            {
                movementInertia = movementInertia.normalized * GetMaxInertiaMagnitude();
            }

            // A fixed-size brake step could overshoot past zero and flip the heading. Zeroing the
            // inertia once it is under 0.5 with no input stops that residual drift.
            if (movementDirection.magnitude < MIN_DIR_MAGNITUDE_TO_START_MOVING && movementInertia.magnitude < MIN_INTERTIA_MAGNITUDE)
            {
                movementInertia = Vector3.zero;
            }

            if (IsAutoMovementMode)
            {
                // Inside 0.5 units of the default position, inertia is scaled by distance over 0.5
                // each frame. At 0.25 it is halved, and at 0 it becomes zero. This is what slows
                // the character, because MoveToPoint always produces a unit direction.
                float distToDefPos = (transform.position - defaultPos).magnitude;
                if (distToDefPos < AUTO_MOVEMENT_SNAP_DIST)
                {
                    float overlapFactor = distToDefPos / AUTO_MOVEMENT_SNAP_DIST;
                    Vector3 brakeDirection = -movementInertia.normalized;
                    if (brakeDirection.magnitude > 1f)
                    {
                        brakeDirection.Normalize();
                    }
                    movementInertia = movementInertia * overlapFactor;
                }
            }

            // Translate uses the object's local axes. This matches MoveToPoint, which converts its
            // target direction into local space. Only x and z move.
            transform.Translate(movementInertia.x * Time.deltaTime, 0, movementInertia.z * Time.deltaTime);
            // Outside the court's movement rectangle the position is clamped back onto its edge,
            // and y is forced to 0.
            if (transform.position.x > courtZones.MovementZoneMaxX
                || transform.position.x < courtZones.MovementZoneMinX
                || transform.position.z > courtZones.MovementZoneMaxZ
                || transform.position.z < courtZones.MovementZoneMinZ)
            {
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, courtZones.MovementZoneMinX, courtZones.MovementZoneMaxX), 0, Mathf.Clamp(transform.position.z, courtZones.MovementZoneMinZ, courtZones.MovementZoneMaxZ));
            }
        }

        void MoveInDirection(Vector3 direction)
        {
            // Normalizing makes any nonzero input a unit vector, so only its heading matters; a
            // zero vector stays zero.
            movementDirection = direction.normalized;
        }
        /// <param name="globalPosition">Global space position</param>
        void MoveToPoint(Vector3 globalPosition)
        {
            // Converted into local space so that it lines up with the local-space Translate in
            // UpdateMovement.
            Vector3 dir = globalPosition - transform.position;
            dir = transform.InverseTransformDirection(dir);
            // Any nonzero dir still becomes unit length in MoveInDirection, so even 0.1 units from
            // the target the character accelerates at full force.
            if (dir.magnitude > 1f)
            {
                dir.Normalize();
            }
            MoveInDirection(dir);
        }

        /// <summary>
        /// Acceleration applied while a direction is given. A human character gets 50, and every AI
        /// mode listed gets 70. An unknown AI mode logs an error and falls back to the player
        /// value.
        /// </summary>
        float GetMovementForce()
        {
            float forceToReturn = PLAYER_MOVEMENT_FORCE;
            if (isAi)
            {
                switch (aiMode)
                {
                    case AiMode.TutorialEasy:
                        {
                            forceToReturn = TUTORIAL_EASY_MOVEMENT_FORCE;
                        }
                        break;
                    case AiMode.Easy:
                        {
                            forceToReturn = EASY_MOVEMENT_FORCE;
                        }
                        break;
                    case AiMode.Medium:
                        {
                            forceToReturn = MEDIUM_MOVEMENT_FORCE;
                        }
                        break;
                    case AiMode.Hard:
                        {
                            forceToReturn = HARD_MOVEMENT_FORCE;
                        }
                        break;
                    default:
                        {
                            Debug.LogError("Unknown AI-mode state: " + aiMode.ToString());
                        }
                        break;
                }
            }
            return forceToReturn;
        }
        /// <summary>
        /// Speed cap, rising with AI difficulty from 2 to 3.45, with 4 for a human character. An
        /// unknown AI mode logs an error and keeps 4. Update also divides by this value for the
        /// animation, so it must stay nonzero.
        /// </summary>
        float GetMaxInertiaMagnitude()
        {
            float magToReturn = PLAYER_MAX_INERTIA_MAGNITUDE;
            if (isAi)
            {
                switch (aiMode)
                {
                    case AiMode.TutorialEasy:
                        {
                            magToReturn = TUTORIAL_EASY_MAX_INERTIA_MAGNITUDE;
                        }
                        break;
                    case AiMode.Easy:
                        {
                            magToReturn = EASY_MAX_INERTIA_MAGNITUDE;
                        }
                        break;
                    case AiMode.Medium:
                        {
                            magToReturn = MEDIUM_MAX_INERTIA_MAGNITUDE;
                        }
                        break;
                    case AiMode.Hard:
                        {
                            magToReturn = HARD_MAX_INERTIA_MAGNITUDE;
                        }
                        break;
                    default:
                        {
                            Debug.LogError("Unknown AI-mode state: " + aiMode.ToString());
                        }
                        break;
                }
            }
            return magToReturn;
        }

        private void OnTutorialStepBegin(RGTutorial_StepId stepId)
        {
        }

        /// <summary>
        /// True when PressHoldReleaseTutorial reports that it should be enabled. Otherwise, during
        /// an active tutorial it is true except in the seven listed drop and lob steps, and false
        /// when no tutorial is active or no hook is present.
        /// </summary>
        private bool PressHoldReleaseTutorialShouldBeEnabled()
        {
            if (PressHoldReleaseTutorial.ShouldBeEnabled())
            {
                return true;
            }
            else if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
            {
                if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.FourthPartWelcome_Info
                    || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.HowToShort_Info
                    || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformDrops_Task
                    || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.AfterDrops_Info
                    || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.HowToLob_Info
                    || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformLobs_Task
                    || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.AfterLobs_Info)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
