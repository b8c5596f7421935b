/*
 * Drives one character's serve, from holding the ball to striking it, for both a touch-joystick
 * player and an AI. Init resets the state and pins the ball to the active ball root, and
 * LateUpdate keeps it pinned until a serve is requested. A human touches the joystick to show the
 * aim sight and power bar, steers aim and bar speed while dragging, and releases to capture power,
 * aim and inertia; after MAXIMUM_SERVING_TIME seconds of waiting the same values are captured
 * automatically. An AI captures its values on its first Update. In both cases the serve animation
 * timer then runs, MakeServe publishes the captured values at the hit moment, and
 * MovementRequested follows when the animation ends.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Selrolor.WelnoNex.UI;
using UnityEngine.EventSystems;
using UnityEngine.Profiling;
using I2.Loc;
using Facebook.Unity;
using Selrolor.WelnoNex.Ads;
using Selrolor.WelnoNex.Tutorial;
using Selrolor.WelnoNex.Model;
using PlayerMovementMode = NetworkedTransform.PlayerMovementMode;

namespace Selrolor.WelnoNex.Character
{
    /// <summary>
    /// RequireComponent makes Unity add a GameCharacter to the same object when this component is
    /// added, so the two always sit together.
    /// </summary>
    [RequireComponent(typeof(GameCharacter))]
    public class GameCharacterServing : MonoBehaviour
    {
        //after this many seconds the serve is forced
        const int MAXIMUM_SERVING_TIME = 7; 
       
        /// <summary>
        /// With MAXIMUM_SERVING_TIME of 7, the countdown events fire for 3, 2 and 1 after 4, 5 and
        /// 6 seconds of waiting.
        /// </summary>
        private const int COUNTDOWN_THRESHOLD = 3; //from what second should we start counting down when we approach the max serving time
        /// <summary>
        /// Length in seconds that serveAnimTimer must pass before MovementRequested is set.
        /// </summary>
        private const float SERVE_ANIM_DURATION = 3f;
        /// <summary>
        /// Fraction of SERVE_ANIM_DURATION at which MakeServe runs: 0.75 * 3 = 2.25 seconds after
        /// the animation starts.
        /// </summary>
        private const float HIT_ANIM_MOMENT = 0.75f;

        /// <summary>
        /// Fixed spot where the character is held, and where the sight is shown, during the
        /// MoveArrow tutorial step.
        /// </summary>
        private static readonly Vector3 POSITION_FOR_MOVE_ARROW_TASK = new Vector3(-2, 0, 12);
        /// <summary>
        /// Scaled by the captured power, so power 0.5 gives an inertia of (0, 0, 15) and power 0
        /// gives none.
        /// </summary>
        private static readonly Vector3 POST_SERVE_INERTIA = new Vector3(0, 0, 30);

        /// <summary>
        /// Set through EnableAiMode; AiMode.None marks a human-controlled character and sends
        /// Update down the input-driven path.
        /// </summary>
        private AiMode aiMode;
        public bool IsAi { get { return aiMode != AiMode.None; } }
        public void EnableAiMode(AiMode aiMode)
        {
            this.aiMode = aiMode;
        }

        [SerializeField]
        private WorldSpaceSight worldSpaceScope = null;
        [SerializeField]
        private PlayerPowerBar powerBar = null;

        [SerializeField]
        private Transform[] tennisPlayerBallRoots = null;

        /// <summary>
        /// Found once in Awake; its touch, value and release events drive the human serve, and its
        /// last clamped x becomes the aim.
        /// </summary>
        private ScreenJoystick screenJoystick;
        private bool isJoystickTouched;
        
        /// <summary>
        /// Seconds spent waiting for a human to start serving; reset by Init and held near zero
        /// during the MoveArrow tutorial step.
        /// </summary>
        private float maxServingTimetimer = 0f;

        /// <summary>
        /// Chooses the side of the sight offset in OnScreenJoystickTouch: +1.6 when true, -1.6 when
        /// false.
        /// </summary>
        private bool isRightPosition = false;


        /// <summary>
        /// Set only by MakeServe and cleared by Init (and every frame of the MoveArrow tutorial
        /// step); once true it stops the countdown, joystick handling and ball pinning.
        /// </summary>
        public bool ServeRequested { get; private set; }
        /// <summary>
        /// Normalized aim from 0 to 1; a centred joystick gives 0.5.
        /// </summary>
        public float ServeAim { get; private set; }
        /// <summary>
        /// Position of the last active ball root seen by Init or LateUpdate, where the ball is held
        /// before the serve.
        /// </summary>
        public Vector3 ServeBallPos { get; private set; }

        public float ServePower { get; private set; }
        public Vector3 PostServeInertia { get; private set; }
        
        /// <summary>
        /// -1 means the serve animation has not started; any value from 0.001 up means it is
        /// running and counts elapsed seconds.
        /// </summary>
        private float serveAnimTimer = -1f;

        /// <summary>
        /// Values captured at release, timeout or AI start are held here until MakeServe copies
        /// them to the public properties at the hit moment.
        /// </summary>
        private float savedPowerBar = 0f;
        private float savedServeAim = 0f;
        private Vector3 savedPostServeInertia = Vector3.zero;
        private GameCharacterAnimationController animationController;
        
        /// <summary>
        /// Becomes true once the serve animation has fully played, after SERVE_ANIM_DURATION
        /// seconds.
        /// </summary>
        public bool MovementRequested { get; private set; }
        
        private NetworkedBallManager ballManager;

        private RGTutorial_EventHook tutorialEventHook;
        /// <summary>
        /// Alternates the AI's aim between sides in the MoveTowardsTheBall tutorial step; starts
        /// false, so the first serve there goes to 0.85.
        /// </summary>
        private bool tutorialPrevServeLeft;

        /// <summary>
        /// Resets the serve state for a new point and, outside an active tutorial and when a ball
        /// manager exists, pins the ball to each active ball root with the golden trail turned off.
        /// If several roots are active, each is pinned in turn and the last one sets ServeBallPos.
        /// </summary>
        public void Init(bool isRightPosition)
        {
            this.isRightPosition = isRightPosition;
            
            if (animationController)
            {
                animationController.SetServeIdle();
            }

            maxServingTimetimer = 0f;
            serveAnimTimer = -1f;

            ServeRequested = false;
            MovementRequested = false;
            isJoystickTouched = false;

            
            bool canServe = true;
            // No ball pinning happens while a tutorial is active.
            if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
            {
                canServe = false;
            }

            if (canServe && ballManager)
            {
                for (var i = 0; i < tennisPlayerBallRoots.Length; ++i)
                {
                    if (tennisPlayerBallRoots[i] != null && tennisPlayerBallRoots[i].gameObject.activeInHierarchy)
                    {
                        ServeBallPos = tennisPlayerBallRoots[i].position;

                        ballManager.GoldenTrailMode = false;
                        ballManager.EnableNonMovingMode(tennisPlayerBallRoots[i].position);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the scene-wide joystick and ball manager and the sibling components once; Awake
        /// runs before OnEnable, so the subscriptions there can see the joystick.
        /// </summary>
        private void Awake()
        {
            screenJoystick = FindObjectOfType<ScreenJoystick>();
            tutorialEventHook = GetComponent<RGTutorial_EventHook>();
            ballManager = FindObjectOfType<NetworkedBallManager>();
            animationController = GetComponent<GameCharacterAnimationController>();
        }

        /// <summary>
        /// Subscribes to the joystick events, paired with the unsubscriptions in OnDisable so a
        /// disabled component receives no input. In the MoveArrow tutorial step the sight is shown
        /// at the fixed tutorial position with no offset.
        /// </summary>
        private void OnEnable()
        {
            if (screenJoystick)
            {
                screenJoystick.OnTouch += OnScreenJoystickTouch;
                screenJoystick.OnValueChanged += OnScreenJoystickValueChange;
                screenJoystick.OnRelease += OnScreenJoystickRelease;
            }

            if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive && tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveArrow_Task)
            {
                worldSpaceScope.Show(POSITION_FOR_MOVE_ARROW_TASK, 1f, 0f, 0f);
            }
        }

        /// <summary>
        /// Hides the sight and power bar before dropping the joystick handlers, so no serve UI
        /// stays on screen while the component is off.
        /// </summary>
        private void OnDisable()
        {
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
        }

        /// <summary>
        /// Starts the serve when it is due and then advances the animation timer. An AI starts on
        /// its first frame with no serve running; a human starts from OnScreenJoystickRelease or,
        /// here, from the timeout. The shared tail then calls MakeServe at the hit moment and sets
        /// MovementRequested when the animation ends.
        /// </summary>
        private void Update()
        {
            if (IsAi)
            {
                //for the AI start immediately the serve animation to make it smoother
                if (serveAnimTimer < 0)
                {
                    
                    if (animationController)
                    {
                        animationController.SetServe();
                    }
                    
                    // A small positive value marks the animation as running, so this block runs
                    // once per serve and the timer tail below starts counting.
                    serveAnimTimer = 0.001f;

                    savedPowerBar =
                        GetServePowerByAiMode.Do(
                            aiMode);

                    // An aim between 0.4 and 0.6 keeps AI serves near the middle.
                    savedServeAim = UnityEngine.Random.Range(0.4f, 0.6f);
                    savedPostServeInertia = Vector3.zero;
                    
                    // Solo mode at saga level index 0 overrides the AI power to 0.1; an active
                    // tutorial below overrides it again to 0.7.
                    if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0)
                    {
                        savedPowerBar = 0.1f;
                    }
                    
                    //special serve logic for tutorial
                    if (tutorialEventHook && tutorialEventHook.StateInfo != null &&
                        tutorialEventHook.StateInfo.IsTutorialActive)
                    {
                        savedPowerBar = 0.7f;
                        if (tutorialEventHook.StateInfo.CurrentStep ==
                            RGTutorial_StepId.ReturnTheBallXTimes_Task ||
                            tutorialEventHook.StateInfo.CurrentStep ==
                            RGTutorial_StepId.AimReturnHit_Task
                            || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformDrops_Task 
                            || tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformLobs_Task)
                        {
                            savedServeAim = 0.55f; //hardcoded aiming middle
                        }
                        else if (tutorialEventHook.StateInfo.CurrentStep ==
                                 RGTutorial_StepId.MoveTowardsTheBall_Task)
                        {
                            // Alternates sides, 0.85, then 0.15, then 0.85 again, toggling the
                            // flag on each serve.
                            if (tutorialPrevServeLeft)
                            {
                                savedServeAim = 0.15f;
                                tutorialPrevServeLeft = false;
                            }
                            else
                            {
                                savedServeAim = 0.85f;
                                tutorialPrevServeLeft = true;
                            }
                        }
                    }
                }
            }
            else
            {
                //special handling for a tutorial
                if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
                {
                    
                    if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveArrow_Task)
                    {
                       // Holds the character at the tutorial spot on every frame of the MoveArrow
                       // step.
                       transform.position = POSITION_FOR_MOVE_ARROW_TASK;
                    }
                    
                    if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveArrow_Task)
                    {
                        // Resetting every frame keeps the countdown from advancing and keeps a
                        // serve from being requested in this step.
                        maxServingTimetimer = 0f;
                        serveAnimTimer = -1f;

                        ServeRequested = false;
                        MovementRequested = false;
                    }
                }
                
                // The countdown only runs while no serve animation has started and none has been
                // requested.
                if (serveAnimTimer < 0 && !ServeRequested)
                {
                    // Remaining time before and after this frame; comparing their whole seconds
                    // finds the frame where a second boundary is crossed.
                    float oldTime = MAXIMUM_SERVING_TIME - maxServingTimetimer;
                    maxServingTimetimer += Time.deltaTime;
                    float newTime = MAXIMUM_SERVING_TIME - maxServingTimetimer;

                    // Timeout: the serve is forced with whatever power the bar shows and the
                    // joystick's last aim, the same capture a release performs.
                    if (newTime <= 0)
                    {
                        if (worldSpaceScope)
                        {
                            worldSpaceScope.Hide();
                        }

                        if (powerBar)
                        {
                            powerBar.Hide();
                        }

                        if (animationController)
                        {
                            animationController.SetServe();
                        }
                        
                        serveAnimTimer = 0.001f;


                        savedPowerBar = powerBar.CurrentValue;
                        // Maps joystick x from -1..1 to 0..1: -1 gives 0, 0 gives 0.5, 1 gives 1.
                        savedServeAim = (screenJoystick.LastClampedValue.x + 1) * 0.5f;
                        // ServePower is only updated later by MakeServe, so the power just
                        // captured from the bar is used here.
                        savedPostServeInertia = savedPowerBar * POST_SERVE_INERTIA;
                    }
                    else if ((int) newTime < (int) oldTime)
                    {
                        // Example: the waited time goes from 3.98 to 4.02 s, so the remaining time
                        // goes from 3.02 to 2.98; (int) drops from 3 to 2 and countDown is 3.
                        // Crossings at 5 and 6 s give 2 and 1; earlier crossings give 6, 5 and 4,
                        // which the threshold filters out.
                        int countDown = (int) newTime + 1;
                        if (countDown > 0 && countDown <= COUNTDOWN_THRESHOLD)
                        {
                            GameEventsHub.ServingCountdown(countDown);
                        }
                    }
                }
            }

            // Shared by AI and human: MakeServe runs once at 2.25 s, guarded by ServeRequested,
            // and MovementRequested is set after 3 s; the timer keeps growing after that until
            // Init resets it.
            if (serveAnimTimer >= 0)
            {
                serveAnimTimer += Time.deltaTime;
                if (serveAnimTimer >= HIT_ANIM_MOMENT * SERVE_ANIM_DURATION)
                {
                    if (!ServeRequested) MakeServe();
                }

                if (serveAnimTimer > SERVE_ANIM_DURATION)
                {
                    if (!MovementRequested) MovementRequested = true;
                }
            }
        }

        /// <summary>
        /// Re-pins the ball to the active ball root after all Update calls and the frame's
        /// animation, so the ball follows its root until the serve is requested. This is skipped
        /// while a tutorial is active or when there is no ball manager.
        /// </summary>
        private void LateUpdate()
        {
            if (!ServeRequested)
            {
                bool canServe = true;
                if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
                {
                    canServe = false;
                }
                
                if (ballManager && canServe)
                {
                    for (int i = 0; i < tennisPlayerBallRoots.Length; ++i)
                    {
                        if (tennisPlayerBallRoots[i] != null && tennisPlayerBallRoots[i].gameObject.activeInHierarchy)
                        {
                            ServeBallPos = tennisPlayerBallRoots[i].position;

                            ballManager.EnableNonMovingMode(tennisPlayerBallRoots[i].position);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the aim sight when a human touches the joystick before serving, and outside the
        /// MoveArrow tutorial step also shows the power bar. The sight is offset 1.6 units toward
        /// the serving side. In the MoveArrow step it is centred with triple grow speed, and the
        /// method returns before the power bar is shown.
        /// </summary>
        private void OnScreenJoystickTouch()
        {
            // Set even for an AI or after serving, so OnScreenJoystickValueChange does not call
            // this again until release.
            isJoystickTouched = true;
            if (!IsAi && !ServeRequested && serveAnimTimer < 0 && worldSpaceScope)
            {
                float offsetX = 1.6f * (isRightPosition ? 1 : -1);
                if (tutorialEventHook && tutorialEventHook.StateInfo != null &&
                    tutorialEventHook.StateInfo.IsTutorialActive && tutorialEventHook.StateInfo.CurrentStep ==
                    RGTutorial_StepId.MoveArrow_Task)
                {
                    offsetX = 0;
                }

                float growSpeed = 1f;
                if (tutorialEventHook && tutorialEventHook.StateInfo != null &&
                    tutorialEventHook.StateInfo.IsTutorialActive && tutorialEventHook.StateInfo.CurrentStep ==
                    RGTutorial_StepId.MoveArrow_Task)
                {
                    growSpeed = 3;
                }
                
                worldSpaceScope.Show(transform.position, growSpeed, offsetX, 0);
                
                if (tutorialEventHook && tutorialEventHook.StateInfo != null &&
                    tutorialEventHook.StateInfo.IsTutorialActive && tutorialEventHook.StateInfo.CurrentStep ==
                    RGTutorial_StepId.MoveArrow_Task)
                {
                    return;
                }
                
                if (powerBar)
                {
                    powerBar.Show(true);
                }
            }
        }

        /// <summary>
        /// Updates aim and power bar speed while the player drags. If a value arrives without a
        /// prior touch, the touch handling runs first so the sight and bar appear.
        /// </summary>
        private void OnScreenJoystickValueChange(Vector3 direction)
        {
            if (!isJoystickTouched)
                OnScreenJoystickTouch();

            if (!IsAi && !ServeRequested)
            {
                if (worldSpaceScope)
                {
                    // The raw joystick x goes to the sight and to both aim events; the serve
                    // itself later uses the joystick's last clamped x.
                    worldSpaceScope.SetLeftRightAim(direction.x);
                    RGTutorial_StaticTriggersHub.InvokeOnPlayerAimChanged(direction.x);
                    GameEventsHub.OnPlayerAimChanged.Invoke(direction.x);
                }

                if (powerBar)
                {
                    float defaultRange = 2f; //values provided by designers. the picked range in both axis vertical/horizontal shouldn't exceed the values provided by the designers. they are meant as guidelines...
                    // Example: an x of 0.3 gives a speed factor of 0.6, and any |x| of 0.5 or more
                    // gives 1, so the bar moves fastest toward the sides.
                    float speedFactor = Mathf.Clamp(Mathf.Abs(direction.x * defaultRange), 0, 1);
                    powerBar.SetSpeedFactor(speedFactor);
                }
            } 
        }

        /// <summary>
        /// Ends the drag and, for a human who has not started serving, hides the UI, captures
        /// power, aim and inertia, and starts the serve animation. In the MoveArrow tutorial step
        /// the sight stays visible and no serve starts.
        /// </summary>
        private void OnScreenJoystickRelease()
        {
            // Cleared on every release so the next drag triggers touch handling again.
            isJoystickTouched = false;

            bool isLaunching = true;
            if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive && tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveArrow_Task)
            {
                isLaunching = false;
            }

            if (!IsAi && !ServeRequested && serveAnimTimer < 0)
            {
                // True means the sight gets hidden; only the MoveArrow step keeps it on screen.
                bool dontInteract = true;
                if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive && tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveArrow_Task)
                {
                    dontInteract = false;
                }
                
                if (worldSpaceScope && dontInteract)
                {
                    worldSpaceScope.Hide();
                }

                if (powerBar)
                {
                    powerBar.Hide();
                }

                if (isLaunching)
                {
                    // Same capture as the timeout path in Update, taken at the moment of release.
                    savedPowerBar = powerBar.CurrentValue;
                    savedServeAim = (screenJoystick.LastClampedValue.x + 1) * 0.5f;
                    savedPostServeInertia = savedPowerBar * POST_SERVE_INERTIA;

                    if (animationController)
                    {
                        animationController.SetServe();
                    }

                    serveAnimTimer = 0.001f;
                }
            }
        }

        /// <summary>
        /// Publishes the captured values through the public properties and sets ServeRequested.
        /// ServePower is only updated when a power bar is assigned, and ServeAim only when a
        /// joystick was found; otherwise the previous values stay.
        /// </summary>
        private void MakeServe()
        {
            if (powerBar)
            {
                ServePower = savedPowerBar;
            }

            if (screenJoystick)
            {
                ServeAim = savedServeAim;
            }

            PostServeInertia = savedPostServeInertia;

            ServeRequested = true;
        }
    }
}
