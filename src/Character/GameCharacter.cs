/*
 * Runs one networked racket-sport character as a state machine over its sibling components. Update
 * calls the handler for the current state: serving, movement, defense, preparing, hit or reaction.
 * Each ToggleState method sets the new state, enables only that state's component, updates the
 * camera mode and initializes the component. Ball data from the ball manager drives movement,
 * which hands off to defense or preparing. Those request a return, and hit checks decide whether
 * MakeReturnHit or MakeServe sends the ball back with adjusted power and target. PrepareForGame
 * places the character only after AfterSpawnInit has created courtZones, and stamina is
 * synchronized through the Photon stream.
 */
using System.Collections.Generic;
using UnityEngine;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI.Stamina;
using Selrolor.WelnoNex.Tutorial;
using Selrolor.WelnoNex.Camera;

namespace Selrolor.WelnoNex.Character
{
	/// <summary>
	/// Unity adds the listed components along with this one, so the Awake lookups for them find
	/// one. The animation controller, PhotonTransformView and tutorial hook are not listed, so
	/// their lookups can yield null.
	/// </summary>
	[RequireComponent(typeof(PhotonView))]
	[RequireComponent(typeof(GameCharacterMovement))]
	[RequireComponent(typeof(GameCharacterServing))]
	[RequireComponent(typeof(GameCharacterDefense))]
	[RequireComponent(typeof(GameCharacterPreparing))]
	[RequireComponent(typeof(GameCharacterReaction))]
	[RequireComponent(typeof(GameCharacterHit))]
	[RequireComponent(typeof(CharacterCustomizationManager))]
	public class GameCharacter : Photon.PunBehaviour, IPunObservable, ICameraModeRequester, IStaminaPointsProvider
	{
		/// <summary>
		/// Decides the side: court zones, the facing set in Start, which balls count as this
		/// player's, and the opponent flag passed to the ball manager.
		/// </summary>
		bool isPlayerA = false;
		/// <summary>
		/// Set by PrepareForGame. It picks the left or right serving and receiving spot and is
		/// passed to serving init and the serve target.
		/// </summary>
		bool isRightServingPosition = false;
		CourtZones courtZones = null;
		/// <summary>
		/// Guards against serving more than once while ServeRequested stays true across frames.
		/// ToggleStateServing resets it.
		/// </summary>
		bool servingPerformed = false;

		/// <summary>
		/// Only the ToggleState methods change this. It starts as None, so Update does nothing
		/// until PrepareForGame or a tutorial step picks a state.
		/// </summary>
		GameCharacterStateType currentState = GameCharacterStateType.None;

		GameCharacterMovement characterMovement = null;
		GameCharacterServing characterServing = null;
		GameCharacterDefense characterDefense = null;
		GameCharacterPreparing characterPreparing = null;
		GameCharacterReaction characterReaction = null;
		GameCharacterHit characterHit = null;
		CharacterCustomizationManager characterCustomization = null;
		GameCharacterAnimationController animationController = null;

		PhotonTransformView photonTransformView = null;
		bool isMale = true;

		/// <summary>
		/// Looked up once in Awake. UpdateStateHit and MakeReturnHit read it without a null check,
		/// so they rely on a ball manager being in the scene.
		/// </summary>
		NetworkedBallManager ballManager = null;
		/// <summary>
		/// Stored by ReportOpponentPos and forwarded to the preparing component each frame while in
		/// the preparing state.
		/// </summary>
		Vector3 opponentPos = Vector3.zero;

		AiMode aiMode = AiMode.None;
		/// <summary>
		/// Compared with a uniform random number in 0..1 on each successful AI hit, to decide
		/// whether the combo system counts the return as accurate.
		/// </summary>
		float aiAccurateReturnChance = 0f;

		bool isPaused = false;

		/// <summary>
		/// Power multipliers that GetPowerMulitplier applies to AI serve and return power. Only
		/// Hard raises power, so 0.8 becomes 1.0.
		/// </summary>
		const float TUTORIAL_EASY_POWER_MULTIPLIER = 1f;

		const float EASY_POWER_MULTIPLIER = 1f;

		const float MEDIUM_POWER_MULTIPLIER = 1f;

		const float HARD_POWER_MULTIPLIER = 1.25f;

		const float PLAYER_POWER_MULTIPLIER = 1f;

		/// <summary>
		/// Used two ways. A human return with accuracy above 0.75 counts as accurate for the combo,
		/// and movement uses 0.75 as its lerp factor toward the meeting point.
		/// </summary>
		const float GOOD_ACCURACY_THRESHOLD = 0.75f;
		
		/// <summary>
		/// True after PrepareForGame for the receiver. While it is set, movement falls back to the
		/// receiving spot instead of the default spot. The first successful hit outside a tutorial
		/// clears it.
		/// </summary>
		bool isReceivingService = false;

		/// <summary>
		/// One-shot flag. The next hit that passes all checks has a 50% chance to fail, and then
		/// the flag is cleared.
		/// </summary>
		bool oftenMissModeEnabled = false;

		Selrolor.WelnoNex.Tutorial.RGTutorial_EventHook tutorialEventHook = null;
		/// <summary>
		/// Makes the reached-ball tutorial trigger fire once per ball. It is cleared whenever the
		/// ball is not this player's.
		/// </summary>
		bool wasBallReachedInTutorial = false;

		/// <summary>
		/// Listener added in OnEnable for the hub's tutorial pause event. The resume listener below
		/// undoes it.
		/// </summary>
		void OnTutorialRequestsPauseReaction()
		{
			isPaused = true;
		}

		void OnTutorialRequestsResumeReaction()
		{
			isPaused = false;
		}

		/// <summary>
		/// True for any AI mode other than None. Many branches below use it to separate AI and
		/// human behaviour.
		/// </summary>
		public bool IsAi
		{
			get
			{
				return aiMode != AiMode.None;
			}
		}
		/// <summary>
		/// Forwards the mode to the movement, serving, preparing and defense components, but not to
		/// reaction or hit. It then picks the AI's accurate-return chance by game mode. An
		/// unexpected mode logs an error and leaves the chance unchanged, which is 0 if it was
		/// never set.
		/// </summary>
		public void EnableAIMode(AiMode aiMode)
		{
			this.aiMode = aiMode;

			if (characterMovement)
			{
				characterMovement.EnableAIMode(aiMode);
			}

			if (characterServing)
			{
				characterServing.EnableAiMode(aiMode);
			}

			if (characterPreparing)
			{
				characterPreparing.EnableAiMode(aiMode);
			}

			if (characterDefense)
			{
				characterDefense.EnableAiMode(aiMode);
			}

			if (InOutGameExchangeLayer.GameMode == InGameMode.Tutorial)
			{
				aiAccurateReturnChance = AiAccuracy.GetAccuracyForTutorialMode();
			}
			else if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
			{
				aiAccurateReturnChance = AiAccuracy.GetAccuracyForSagaMode(aiMode, InOutGameExchangeLayer.SagaMapLevelIndex);
			}			
			else if (InOutGameExchangeLayer.GameMode == InGameMode.Matchmaking)
			{
				aiAccurateReturnChance = AiAccuracy.GetAccuracyForPvpMode(aiMode);
			}
			else if (InOutGameExchangeLayer.GameMode == InGameMode.Tournament)
			{
				aiAccurateReturnChance = AiAccuracy.GetAccuracyForPvpMode(aiMode);
			}	
			else
			{
				Debug.LogError("Unexpected game mode: " + InOutGameExchangeLayer.GameMode);
			}
		}

		/// <summary>
		/// False when no PhotonView is found, as well as when another client owns it.
		/// </summary>
		public bool IsMine
		{
			get
			{
				return photonView && photonView.isMine;
			}
		}

		public bool IsPlayerA
		{
			get
			{
				return isPlayerA;
			}
		}

		/// <summary>
		/// Same value as IsPlayerA; the side and the player flag are the same thing here.
		/// </summary>
		public bool IsSideA
		{
			get
			{
				return IsPlayerA;
			}
		}

        /// <summary>
        /// Camera mode requested from the camera. It is None after spawn, FollowingCharacter from
        /// PrepareForGame, and after that set by UpdateCameraMode on each state change.
        /// </summary>
        public CameraMode Mode
        {
            get;
            private set;
        }

        /// <summary>
        /// 0.85 while serving and 0 when entering movement or hit. Defense, preparing and reaction
        /// keep the previous value.
        /// </summary>
        public float ZoomLevel
        {
            get;
            private set;
        }

        public Vector3 PosToFocusOn
        {
            get { return this.transform.position; }
        }

        /// <summary>
        /// Explicit interface event that forwards subscriptions to the private delegate, so the
        /// shake can be raised from inside the class.
        /// </summary>
        event System.Action ICameraModeRequester.OnSingleShakeRequest
        {
            add
            {
                onSingleShakeRequest += value;
            }

            remove
            {
                onSingleShakeRequest -= value;
            }
        }

        /// <summary>
        /// Set to 100 in AfterSpawnInit, lowered by each return hit, and overwritten on remote
        /// copies by OnPhotonSerializeView.
        /// </summary>
        public float StaminaPointsMax
        {
            get; private set;
        }

        public float StaminaPointsCur
        {
            get; private set;
        }

        /// <summary>
        /// Starts as an empty lambda, so MakeReturnHit can invoke it with no subscribers.
        /// </summary>
        System.Action onSingleShakeRequest = () => { };

		/// <summary>
		/// Returns 1 for humans. For AI it uses the mode's constant, and None or an unknown mode
		/// logs an error and keeps 1.
		/// </summary>
		float GetPowerMulitplier()
		{
			float powerMultipler = 1f;

			if (IsAi)
			{
				switch (aiMode)
				{
				case AiMode.None:
					Debug.LogError("Something went wrong! AiMode must not be None!");
					break;
				case AiMode.TutorialEasy:
					powerMultipler = TUTORIAL_EASY_POWER_MULTIPLIER;
					break;
				case AiMode.Easy:
					powerMultipler = EASY_POWER_MULTIPLIER;
					break;
				case AiMode.Medium:
					powerMultipler = MEDIUM_POWER_MULTIPLIER;
					break;
				case AiMode.Hard:
					powerMultipler = HARD_POWER_MULTIPLIER;
					break;
				default:
					Debug.LogError("Unknown AI-mode state: " + aiMode);
					break;
				}
				
			}

			return powerMultipler;
		}

		/// <summary>
		/// Must run before preparing or reaction is entered, because ToggleStatePreparing and
		/// ToggleStateReaction read courtZones without a null check. It also resets stamina to
		/// full.
		/// </summary>
		public void AfterSpawnInit(bool initAsPlayerA)
		{
			isPlayerA = initAsPlayerA;

			courtZones = new CourtZones(initAsPlayerA);
            Mode = CameraMode.None;

			StaminaPointsMax = 100.0f;
            StaminaPointsCur = StaminaPointsMax;

			if (characterPreparing)
			{
				characterPreparing.AssignCourtZones(courtZones);
			}
		}

		public void PrepareForGame(bool isServing, bool useRightServingPosition)
		{
            Mode = CameraMode.FollowingCharacter;

			isRightServingPosition = useRightServingPosition;

			isReceivingService = !isServing;

			if (isServing)
			{
				// The state is toggled before the position is set. The placement below therefore
				// overrides the spot used by ToggleStateMovement's init.
				ToggleStateServing();
			}
			else
			{
				ToggleStateMovement(Vector3.zero);
			}

			// Skipped when AfterSpawnInit has not run, which leaves the character where it stands.
			if (courtZones != null)
			{
				if (isServing)
				{
					this.transform.position = useRightServingPosition ? courtZones.RightServingPos : courtZones.LeftServingPos;
				}
				else
				{
					this.transform.position = useRightServingPosition ? courtZones.RightReceivingPos : courtZones.LeftReceivingPos;
				}
			}

			if (characterPreparing)
			{
				characterPreparing.ResetAiReturNoiseFactor();
			}

			// Clears the AI's stay-at-net behaviour from the previous point.
			isStayNextToNetMode_AiOnly = false;

            // The combo restarts every point. Only a human gets the HUD event with the reset
            // streak and multiplier.
            comboSystem.Reset();
            if (!IsAi)
            {
                GameEventsHub.ComboStreak.Invoke(comboSystem.CurrentStreakLength, comboSystem.CurrentMultiplier);
            }
		}

		public void InitializeCharacterCustomization(WelnoNexProfileBaseData profile)
		{
			if (characterCustomization != null)
			{
				characterCustomization.Init(profile);

			}
		}

		public void InitializeCharacterAnimation(bool isMale)
		{
			this.isMale = isMale;
			if (animationController != null)
			{
				animationController.AfterSpawnInit(isMale);
			}
		}

		readonly ComboSystem comboSystem = new ComboSystem();

		/// <summary>
		/// Caches the sibling components once. FindObjectOfType returns one ball manager even if
		/// the scene holds several.
		/// </summary>
		void Awake()
		{
			ballManager = FindObjectOfType<NetworkedBallManager>();

			characterMovement = GetComponent<GameCharacterMovement>();
			characterServing = GetComponent<GameCharacterServing>();
			characterDefense = GetComponent<GameCharacterDefense>();
			characterPreparing = GetComponent<GameCharacterPreparing>();
			characterReaction = GetComponent<GameCharacterReaction>();
			characterHit = GetComponent<GameCharacterHit>();
			characterCustomization = GetComponent<CharacterCustomizationManager>();
			animationController = GetComponent<GameCharacterAnimationController>();
			photonTransformView = GetComponent<PhotonTransformView>();


			tutorialEventHook = GetComponent<RGTutorial_EventHook>();
		}

		/// <summary>
		/// The listeners here must mirror the removals in OnDisable, so a disabled character gets
		/// no tutorial callbacks.
		/// </summary>
		void OnEnable()
		{
			if (tutorialEventHook)
			{
				tutorialEventHook.OnStepBegin.AddListener(OnTutorialStepBegin);
				tutorialEventHook.OnStepEnd.AddListener(OnTutorialStepEnd);
			}

			GameEventsHub.OnTutorialRequestsPause.AddListener(OnTutorialRequestsPauseReaction);
			GameEventsHub.OnTutorialRequestsResume.AddListener(OnTutorialRequestsResumeReaction);
		}

		void OnDisable()
		{
			if (tutorialEventHook)
			{
				tutorialEventHook.OnStepBegin.RemoveListener(OnTutorialStepBegin);
				tutorialEventHook.OnStepEnd.RemoveListener(OnTutorialStepEnd);
			}

			GameEventsHub.OnTutorialRequestsPause.RemoveListener(OnTutorialRequestsPauseReaction);
			GameEventsHub.OnTutorialRequestsResume.RemoveListener(OnTutorialRequestsResumeReaction);
		}

		/// <summary>
		/// Lets listeners drop their references to this character. It pairs with
		/// GameCharacterSpawned in Start.
		/// </summary>
		void OnDestroy()
		{
			GameEventsHub.GameCharacterDestroyed.Invoke(this);
		}

		void Start()
		{
			// In a Photon room only the owning client sets the facing. Offline, every instance
			// does. Player A faces 0° and player B faces 180° about the Y axis, toward each other.
			if (PhotonNetwork.inRoom)
			{
				if (photonView.isMine)
				{
					if (isPlayerA)
					{
						this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
					}
					else
					{
						this.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
					}
				}

			}
			else
			{
				if (isPlayerA)
				{
					this.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				}
				else
				{
					this.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
				}
			}

			GameEventsHub.GameCharacterSpawned.Invoke(this);

			// The range factor starts at 0. The same field scales the front and back racket reach
			// checked in UpdateStateHit.
			racketRangeFactor = 0f;
			if (characterPreparing)
			{
				characterPreparing.SetRacketRangeFactor(racketRangeFactor);
			}
		}
		/// <summary>
		/// Hides every mesh and skinned mesh renderer in the hierarchy. Update calls it each frame
		/// for the tutorial AI.
		/// </summary>
		void DisableAllRenderers()
		{
			MeshRenderer[] mrs = this.gameObject.GetComponentsInChildren<MeshRenderer>();
			SkinnedMeshRenderer[] srs = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			DisableRenderers(mrs);
			DisableRenderers(srs);
		}

		/// <summary>
		/// A null array is ignored, and destroyed or null entries are skipped.
		/// </summary>
		static void DisableRenderers(Renderer[] array)
		{
			if (array == null)
			{
				return;
			}

			for (int i = 0; i < array.Length; i++)
			{
				Renderer mr = array[i];
				if (mr)
				{
					mr.enabled = false;
				}
			}
		}

		void Update()
		{
			if (InOutGameExchangeLayer.TutorialMode != InGameTutorialMode.None)
			{
				// Runs every frame in tutorial mode, so the AI opponent stays hidden even if
				// renderers are re-enabled.
				if (IsAi)
				{
					// Invisible opponent (to circumvent the non-intended invisible transitional frame).
					DisableAllRenderers();
				}
			}
			if (IsAi)
			{
				if (tutorialEventHook)
				{
					if (tutorialEventHook.StateInfo != null)
					{
						if (tutorialEventHook.StateInfo.IsTutorialActive)
						{
							if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveTowardsTheBall_Task ||
								tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.ReturnTheBallXTimes_Task ||
								tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.AimReturnHit_Task ||
								tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformDrops_Task ||
								tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformLobs_Task
								)
							{
								// Serve interval in seconds: 4.5 in the move-towards-ball step and
								// 7 in the other listed steps. After each serve the timer restarts
								// at 0, so the AI re-serves every interval.
								float interval = 7f;
								if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveTowardsTheBall_Task)
								{
									interval = 4.5f;
								}

								if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.AimReturnHit_Task ||
									tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformDrops_Task ||
									tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.PerformLobs_Task
								)
								{
									// During the first 0.5 s of the aim, drop and lob steps, the
									// timer is set to the interval. The += below then pushes it
									// over, forcing a serve as the step starts.
									if (tutorialEventHook.StateInfo.CurrentStateTimer < 0.5f)
									{
										tutorialServeTimer = interval;
									}
								}

								tutorialServeTimer += Time.deltaTime;

								if (tutorialServeTimer > interval)
								{
									ToggleStateServing();
								}
							}
						}
					}
				}
			}

			UpdateCurrentState();
		}


		float tutorialServeTimer = 0f;

		/// <summary>
		/// Dispatches the per-frame handler. None does nothing, and an unknown value only logs.
		/// </summary>
		void UpdateCurrentState()
		{
			switch (currentState)
			{
			case GameCharacterStateType.None:
				break;
			case GameCharacterStateType.Serving:
				UpdateStateServing();
				break;
			case GameCharacterStateType.Movement:
				UpdateStateMovement();
				break;
			case GameCharacterStateType.Defense:
				UpdateStateDefense();
				break;
			case GameCharacterStateType.Preparing:
				UpdateStatePreparing();
				break;
			case GameCharacterStateType.Reaction:
				UpdateStateReaction();
				break;
			case GameCharacterStateType.Hit:
				UpdateStateHit();
				break;
			default:
				Debug.LogError("Unexpected state: " + currentState.ToString());
				break;
			}
		}

		/// <summary>
		/// Enables exactly the component that matches currentState and disables the others. The
		/// None state disables all six.
		/// </summary>
		void EnableDisableStateComponents()
		{
			if (characterServing)
			{
				characterServing.enabled = (currentState == GameCharacterStateType.Serving);
			}
			if (characterMovement)
			{
				characterMovement.enabled = (currentState == GameCharacterStateType.Movement);
			}
			if (characterDefense)
			{
				characterDefense.enabled = (currentState == GameCharacterStateType.Defense);
			}
			if (characterPreparing)
			{
				characterPreparing.enabled = (currentState == GameCharacterStateType.Preparing);
			}
			if (characterReaction)
			{
				characterReaction.enabled = (currentState == GameCharacterStateType.Reaction);
			}
			if (characterHit)
			{
				characterHit.enabled = (currentState == GameCharacterStateType.Hit);
			}
		}

		/// <summary>
		/// Reaction gets its own camera mode, every other active state follows the character, and
		/// None turns the camera request off.
		/// </summary>
		void UpdateCameraMode()
		{
			switch (currentState)
			{
			case GameCharacterStateType.None:
                Mode = CameraMode.None;
                break;
			case GameCharacterStateType.Movement:
			case GameCharacterStateType.Serving:
			case GameCharacterStateType.Defense:
			case GameCharacterStateType.Preparing:
			case GameCharacterStateType.Hit:
                Mode = CameraMode.FollowingCharacter;
                break;
			case GameCharacterStateType.Reaction:
            Mode = CameraMode.Reaction;
            break;
			default:
				Debug.LogError("Unexpected character state: " + currentState.ToString());
				break;
			}
		}

		/// <summary>
		/// Clears the tutorial serve timer and the served flag before the serving component is
		/// initialized, so one new serve can be made. A human also raises LocalPlayerServes.
		/// </summary>
		void ToggleStateServing()
		{
			tutorialServeTimer = 0f;

			servingPerformed = false;
			currentState = GameCharacterStateType.Serving;
			EnableDisableStateComponents();

			UpdateCameraMode();
            ZoomLevel = 0.85f;

			if (characterServing)
			{
				characterServing.Init(isRightServingPosition);
			}

			if (!IsAi)
			{
				GameEventsHub.LocalPlayerServes.Invoke();
			}
		}

		/// <summary>
		/// Sends the serve once, on the first frame ServeRequested is set. It then switches to
		/// movement as soon as the serving component asks, carrying its post-serve inertia.
		/// </summary>
		void UpdateStateServing()
		{
			if (!characterServing)
			{
				return;
			}

			if (characterServing.ServeRequested)
			{
				if (servingPerformed == false)
				{
					if (ballManager)
					{
						// Called before the serve is sent, so the ball is in moving mode when the
						// serve starts.
						ballManager.DisableNonMovingMode();
					}

					servingPerformed = true;
	
					Vector3 serveBallPos = characterServing.ServeBallPos;						

					if (tutorialEventHook)
					{
						if (tutorialEventHook.StateInfo != null)
						{
							if (tutorialEventHook.StateInfo.IsTutorialActive)
							{
								// During an active tutorial the serve starts from this fixed point
								// instead of the serving component's ball position.
								serveBallPos = new Vector3(0f, 2.07f, -11.869f);
							}
						}
					}

					MakeServe(serveBallPos, characterServing.ServeAim, characterServing.ServePower);

					GameEventsHub.LocalPlayerFinsihedServing.Invoke();
				}
			}

			if (characterServing.MovementRequested)
			{
				ToggleStateMovement(characterServing.PostServeInertia);
			}
		}

		void ToggleStateMovement(Vector3 startInertia)
		{
			currentState = GameCharacterStateType.Movement;
			EnableDisableStateComponents();

			UpdateCameraMode();
			ZoomLevel = 0f;
			if (characterMovement)
			{
				// Movement starts from the court's default spot, or the origin when there are no
				// court zones, together with the given inertia.
				Vector3 initialMovementPos = (courtZones != null) ? courtZones.DefaultPos : Vector3.zero;
				characterMovement.Init(courtZones, initialMovementPos, startInertia, IsPlayerA);
			}
		}

		/// <summary>
		/// Starts the hit animation or logic with the return parameters. Callers pass accuracy 0
		/// from defense and zero inertia from preparing.
		/// </summary>
		void ToggleStateHit(Vector3 returnDirection, float returnAccuracy, float returnPower, BallHitType returnType, Vector3 postReturnInertia, bool isForehand)
		{
			currentState = GameCharacterStateType.Hit;
			EnableDisableStateComponents();

			UpdateCameraMode();
			ZoomLevel = 0f;
			if (characterHit)
			{
				characterHit.Init(returnDirection, returnAccuracy, returnPower, returnType, postReturnInertia, isForehand);
			}
		}

		/// <summary>
		/// Goes back to movement once the hit component is done. Until then, on each frame with
		/// ReturnRequested, a chain of checks may clear finalIsSuccess: an unbounced ball after a
		/// None or Volley hit, a ball above 2.5, a ball out of racket reach along Z, a ball that is
		/// not this player's, or the debug AI-miss option.
		/// </summary>
		void UpdateStateHit()
		{
			if (!characterHit)
			{
				return;
			}

			if (characterHit.IsDone())
			{
				ToggleStateMovement(characterHit.PostReturnInertia);
			}
			else
			{
				if (characterHit.ReturnRequested)
				{
					bool finalIsSuccess = true;

					if (ballManager.BallGroundHitsNum == 0)
					{
						if (ballManager.CurrentHitType == BallHitType.None ||
							ballManager.CurrentHitType == BallHitType.Volley
						)
						{
							finalIsSuccess = false;
						}
					}

					// Distance only along Z, the court's length. For example, player z −10 and
					// ball z −11.2 give 1.2, which is compared with the front or back reach.
					float distanceZfromPlayerAndBallHit = Mathf.Abs(transform.position.z - ballManager.BallCurPos.z);

					if (ballManager.BallCurPos.y > 2.5f)
					{
						finalIsSuccess = false;
					}

					// Too-early and too-late events go to a human only during an active tutorial
					// or while the profile has 4 or fewer games won plus lost.
					bool considerMissReason = false;
					if (tutorialEventHook)
					{
						if (tutorialEventHook.StateInfo != null)
						{
							if (tutorialEventHook.StateInfo.IsTutorialActive)
							{
								considerMissReason = true;
							}
						}
					}
					if (UserDataManager.Instance != null && UserDataManager.Instance.ProfileManager != null &&  UserDataManager.Instance.ProfileManager.UserProfile != null)
					{
						int numberOfWonAndLostGames = (int)(UserDataManager.Instance.ProfileManager.UserProfile.GamesWon + UserDataManager.Instance.ProfileManager.UserProfile.GamesLost);
						if (numberOfWonAndLostGames <= 4)
						{
							considerMissReason = true;
						}
					}

					if (RelativePosToPlayer.IsInFrontOfPlayer(transform.position, transform.right, ballManager.BallCurPos))
					{
						if (distanceZfromPlayerAndBallHit > RelativePosToPlayer.GetRacketFrontRange(racketRangeFactor))
						{
							finalIsSuccess = false;

							if (!IsAi)
							{
								if (considerMissReason)
								{
									GameEventsHub.LocalBallHitTooEarly.Invoke();
								}
							}
						}
					}
					else
					{
						if (distanceZfromPlayerAndBallHit > RelativePosToPlayer.GetRacketBackRange(racketRangeFactor))
						{
							finalIsSuccess = false;

							if (!IsAi)
							{
								if (considerMissReason)
								{
									GameEventsHub.LocalBallHitTooLate.Invoke();
								}
							}
						}
					}

					if (!ballManager.IsBallForPlayer(isPlayerA))
					{
						finalIsSuccess = false;
					}

					if (IsAi)
					{
						// Debug option that makes every AI return fail.
						if (SROptions.Current.AiAlwaysMisses)
						{
							finalIsSuccess = false;
						}
					}

					if (finalIsSuccess)
					{
						bool calculateMissDueToInaccuracy = true;
						if (tutorialEventHook)
						{
							if (tutorialEventHook.StateInfo != null)
							{
								if (tutorialEventHook.StateInfo.IsTutorialActive)
								{
									calculateMissDueToInaccuracy = false;
								}
							}
						}

						// Outside an active tutorial, a successful hit clears isReceivingService.
						// Movement then targets the default spot instead of the receiving spot.
						if (calculateMissDueToInaccuracy)
						{
							isReceivingService = false;
						}

						bool isSuccessfullHit = true;
						if (oftenMissModeEnabled)
						{
							if (Random.Range(0f, 1f) < 0.5f)
							{
								isSuccessfullHit = false;
							}
						}
						// The often-miss flag is cleared after one checked hit, whether or not it
						// caused a miss.
						EnableOftenMissMode(false);

						if (isSuccessfullHit == true)
						{
							if (IsAi)
							{
								// After returning a drop, the AI has a 90% chance to hold its
								// current z near the net. It holds until a lob arrives or the next
								// point starts.
								if (ballManager.CurrentHitType == BallHitType.Drop ||
									ballManager.CurrentHitType == BallHitType.DropBounce)
								{
									if (Random.Range(0f, 1f) <= 0.9f)
									{
										isStayNextToNetMode_AiOnly = true;
										stayNextToNetTargetZ_AiOnly = transform.position.z;
									}
								}
							}

							// Update combo system per every hit.
							if (InOutGameExchangeLayer.GameMode == InGameMode.Matchmaking ||
								InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
							{
								if (IsAi)
								{
									if (comboSystem != null)
									{
										if (Random.Range(0f, 1f) <= aiAccurateReturnChance)
										{
											comboSystem.OnAccurateReturn();
										}
										else
										{
											comboSystem.OnInaccurateReturn();
										}
									}
								}
								else
								{
									if (comboSystem != null)
									{
										// A human return counts as accurate only when its accuracy
										// is strictly above 0.75. For example, 0.8 extends the
										// streak and 0.75 does not.
										if (characterHit.ReturnAccuracy > GOOD_ACCURACY_THRESHOLD)
										{
											comboSystem.OnAccurateReturn();
										}
										else
										{
											comboSystem.OnInaccurateReturn();
										}

										GameEventsHub.ComboStreak.Invoke(comboSystem.CurrentStreakLength, comboSystem.CurrentMultiplier);
									}
								}
							}

							MakeReturnHit(characterHit.ReturnDirection, characterHit.ReturnPower, characterHit.ReturnType);
						}
					}

					// Any failed check counts as a miss in every game mode, unlike accurate and
					// inaccurate returns, which only count in Matchmaking and SoloMode.
					if (finalIsSuccess == false)
					{
						if (comboSystem != null)
						{
							comboSystem.OnMiss();

							if (!IsAi)
							{
								GameEventsHub.ComboStreak.Invoke(comboSystem.CurrentStreakLength, comboSystem.CurrentMultiplier);
							}
						}

					}

				}
			}
		}

		/// <summary>
		/// Each frame, works out where the movement component should head and checks whether the
		/// character can switch to defense or preparing. The result always goes to SetDefaultPos at
		/// the end.
		/// </summary>
		void UpdateStateMovement()
		{
			if (!characterMovement)
			{
				return;
			}

			Vector3 defaultPos = characterMovement.GetDefaultPos();
			Vector3 finalDefaultPos = defaultPos;

			// Chasing logic runs only while the ball is this player's and has not already been
			// missed.
			if (ballManager != null && ballManager.IsBallForPlayer(isPlayerA) && ballManager.BallMissType == BallMissType.None)
			{
				Vector3 optimalReturnPosition = Vector3.zero;
				bool foundMeetingPoint = MeetingPointCalculator.GetMeetingPoint(
					ballManager.BallStartHorPos,
					ballManager.BallTargetHorPos,
					ballManager.BallCurHorPos,
					transform.position,
					transform.right,
					out optimalReturnPosition
				);

				// While the ball is not moving over the court, any meeting point is ignored.
				if (ballManager.IsBallMovingOverTheCourt == false)
				{
					foundMeetingPoint = false;
				}

				if (foundMeetingPoint)
				{
					Vector3 ballKnownFinalPos = ballManager.BallTargetHorPos;
					// Target point 75% of the way from the ball's landing point to the meeting
					// point. For example, landing (0,0,−10) and meeting point (2,0,−8) give
					// (1.5,0,−8.5).
					finalDefaultPos = Vector3.Lerp(ballKnownFinalPos, optimalReturnPosition, GOOD_ACCURACY_THRESHOLD);
				}
				else
				{
					if (isReceivingService)
					{
						if (courtZones != null)
						{
							finalDefaultPos = isRightServingPosition ? courtZones.RightReceivingPos : courtZones.LeftReceivingPos;
						}
					}
					else
					{
						finalDefaultPos = (courtZones != null) ? courtZones.DefaultPos : Vector3.zero;
					}

				}

				// Keeps the target at least 4 units from the ball's landing point, overriding the
				// choice above. If the landing point is deeper (larger |z|) than the default spot,
				// the push goes beyond it. For example, default z −9 and landing z −10 give −14.
				// Otherwise the push goes toward the default spot.
				if ((defaultPos - ballManager.BallTargetHorPos).magnitude < 4)
				{

					Vector3 dirPlayerToBallTargetPos = defaultPos - ballManager.BallTargetHorPos;
					if (Mathf.Abs(ballManager.BallTargetHorPos.z) > Mathf.Abs(defaultPos.z))
					{
						dirPlayerToBallTargetPos *= -1f;
					}

					finalDefaultPos = ballManager.BallTargetHorPos + (dirPlayerToBallTargetPos.normalized * 4f);
				}

				// Against a drop, the character runs to 3 units ahead of the ball along its own
				// forward direction, overriding everything above.
				if (ballManager.CurrentHitType == BallHitType.Drop)
				{
					finalDefaultPos = ballManager.BallCurHorPos + transform.forward * 3f;
				}

				bool charIsReadyForVolleyDefense = RelativePosToPlayer.IsVolleyDefenseHitPosition(transform.position, transform.right, ballManager.BallStartHorPos, ballManager.BallTargetHorPos, ballManager.BallCurPos, ballManager.BallVelocity);
				bool charIsReadyForRegularDefense = RelativePosToPlayer.IsRegularDefenseHitPosition(transform.position, transform.right, ballManager.BallCurPos, ballManager.BallVelocity);
				bool charIsReadyToPrepareForTheHit = RelativePosToPlayer.IsPositionToStartPreparing(transform.position, transform.right, ballManager.BallStartHorPos, ballManager.BallTargetHorPos, ballManager.BallCurPos, ballManager.BallVelocity);

				// A drop never starts preparing. Only volley or regular defense can answer it.
				if (charIsReadyToPrepareForTheHit)
				{
					if (ballManager.CurrentHitType == BallHitType.Drop)
					{
						charIsReadyToPrepareForTheHit = false;
					}
				}

				if (tutorialEventHook)
				{
					if (tutorialEventHook.StateInfo != null)
					{
						if (tutorialEventHook.StateInfo.IsTutorialActive)
						{
							if (tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.MoveTowardsTheBall_Task)
							{
								// The player coming within reach of the ball is reported once per ball.
								if ((charIsReadyForVolleyDefense || charIsReadyForRegularDefense || charIsReadyToPrepareForTheHit) && !wasBallReachedInTutorial && !IsAi)
								{
									wasBallReachedInTutorial = true;
									RGTutorial_StaticTriggersHub.InvokeOnPlayerReachedBall();
								}
								charIsReadyForVolleyDefense = false;
								charIsReadyToPrepareForTheHit = false;
								charIsReadyForRegularDefense = false;
							}
							else if (
								tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.ReturnTheBallXTimes_Task ||
								tutorialEventHook.StateInfo.CurrentStep == RGTutorial_StepId.AimReturnHit_Task
							)
							{
								// In the return and aim tasks only preparing is allowed, so every
								// return there goes through the preparing component.
								charIsReadyForVolleyDefense = false;
								charIsReadyForRegularDefense = false;
							}
						}
					}
				}

				// Same rule as in UpdateStateHit: before any bounce after a None or Volley hit,
				// regular defense is not offered.
				if (ballManager.BallGroundHitsNum == 0)
				{
					if (ballManager.CurrentHitType == BallHitType.None ||
						ballManager.CurrentHitType == BallHitType.Volley
					)
					{
						charIsReadyForRegularDefense = false;
					}
				}

				// The AI never leaves movement during an active tutorial, because Update serves
				// for it.
				if (IsAi)
				{
					if (tutorialEventHook)
					{
						if (tutorialEventHook.StateInfo != null)
						{
							if (tutorialEventHook.StateInfo.IsTutorialActive)
							{
								charIsReadyForVolleyDefense = false;
								charIsReadyToPrepareForTheHit = false;
								charIsReadyForRegularDefense = false;
							}
						}
					}
				}

				// Priority is volley defense, then regular defense, then preparing. A switch
				// happens only while the movement component reports IsUnderControl. Otherwise the
				// joystick hint is shown, and on saga level 0 in SoloMode a pause is requested,
				// which is resumed once control returns.
				if (charIsReadyForVolleyDefense)
				{
					if (characterMovement.IsUnderControl)
					{
						if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode &&
							InOutGameExchangeLayer.SagaMapLevelIndex == 0)
						{
							GameEventsHub.OnTutorialRequestsResume.Invoke();
						}

						ToggleStateDefense(DefenseHitType.VolleyDefense, transform.position, characterMovement.Inertia, ballManager.BallCurHorPos);
					}
					else
					{
						GameEventsHub.OnTutorialJoystickPrepareTime.Invoke();
						if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode &&
							InOutGameExchangeLayer.SagaMapLevelIndex == 0)
						{
							Debug.Log("Pause - volley");
							GameEventsHub.OnTutorialRequestsPause.Invoke();
						}
					}

				}
				else if (charIsReadyForRegularDefense)
				{
					if (characterMovement.IsUnderControl)
					{
						if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode &&
                            InOutGameExchangeLayer.SagaMapLevelIndex == 0)
                        {
							GameEventsHub.OnTutorialRequestsResume.Invoke();
                        }

                        ToggleStateDefense(DefenseHitType.RegularDefense, transform.position, characterMovement.Inertia, ballManager.BallCurHorPos);
					}
					else
					{
						GameEventsHub.OnTutorialJoystickPrepareTime.Invoke();
						if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode &&
							InOutGameExchangeLayer.SagaMapLevelIndex == 0)
						{
							Debug.Log("Pause - defense");
                            GameEventsHub.OnTutorialRequestsPause.Invoke();
                        }
					}
				}
				else if (charIsReadyToPrepareForTheHit)
				{
					if (characterMovement.IsUnderControl)
					{
						if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode &&
							InOutGameExchangeLayer.SagaMapLevelIndex == 0)
						{
							GameEventsHub.OnTutorialRequestsResume.Invoke();
						}

						ToggleStatePreparing(transform.position, ballManager.BallCurHorPos, optimalReturnPosition);
					}
					else
					{
						GameEventsHub.OnTutorialJoystickPrepareTime.Invoke();
						if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode &&
							InOutGameExchangeLayer.SagaMapLevelIndex == 0)
						{
                            GameEventsHub.OnTutorialRequestsPause.Invoke();
						}
					}
				}
				else
				{
					// Nothing is ready, so the joystick prompt is hidden.
					GameEventsHub.OnTutorialJoystickHideTime.Invoke();
				}
			}
			else
			{
				// The ball is not this player's, so the per-ball tutorial flag resets, and a
				// receiver returns to its receiving spot.
				wasBallReachedInTutorial = false;
				if (isReceivingService)
				{
					if (courtZones != null)
					{
						finalDefaultPos = isRightServingPosition ? courtZones.RightReceivingPos : courtZones.LeftReceivingPos;
					}
				}
			}

			if (IsAi)
			{
				if (isStayNextToNetMode_AiOnly)
				{
					// A lob ends the AI's net-holding, so it can retreat for the deep ball.
					if (ballManager.CurrentHitType == BallHitType.Lob ||
						ballManager.CurrentHitType == BallHitType.LobBounce
					)
					{
						isStayNextToNetMode_AiOnly = false;
					}
				}

				if (isStayNextToNetMode_AiOnly)
				{
					finalDefaultPos.z = stayNextToNetTargetZ_AiOnly;
				}
			}

			// Applied every frame, even when the state changed above, so movement always has a
			// current target.
			characterMovement.SetDefaultPos(finalDefaultPos);
		}

		/// <summary>
		/// Unlike the other toggles, this keeps the previous ZoomLevel.
		/// </summary>
		void ToggleStateDefense(DefenseHitType defenseType, Vector3 playerStartPos, Vector3 playerStartInertia, Vector3 ballStartPos)
		{
			currentState = GameCharacterStateType.Defense;
			EnableDisableStateComponents();

			UpdateCameraMode();
			if (characterDefense)
			{
				characterDefense.Init(defenseType, playerStartPos, playerStartInertia, ballStartPos);
			}
		}

		/// <summary>
		/// Feeds the current ball position to defense while the ball is this player's. On a return
		/// request it maps the defense type to a ball hit type and enters hit with accuracy 0;
		/// unknown types map to Regular.
		/// </summary>
		void UpdateStateDefense()
		{
			if (!characterDefense)
			{
				return;
			}

			if (ballManager != null && ballManager.IsBallForPlayer(IsPlayerA))
			{
				characterDefense.ReportBallPos(ballManager.BallCurHorPos);

				if (characterDefense.ReturnRequested)
				{
					// Mapping
					BallHitType ballHitType = BallHitType.None;
					switch (characterDefense.DefenceHitType)
					{
					case DefenseHitType.RegularDefense:
						ballHitType = BallHitType.Regular;
						break;
					case DefenseHitType.VolleyDefense:
						ballHitType = BallHitType.Volley;
						break;
					default:
						ballHitType = BallHitType.Regular;
						break;
					}

					ToggleStateHit(characterDefense.ReturnDirection, 0f, characterDefense.ReturnPower, ballHitType, characterDefense.PostReturnInertia, characterDefense.IsForehand);
				}
			}

		}

		void ToggleStatePreparing(Vector3 characterStartPos, Vector3 ballStartPos, Vector3 meetingPoint)
		{
			currentState = GameCharacterStateType.Preparing;
			EnableDisableStateComponents();
			UpdateCameraMode();

			if (characterPreparing)
			{
				// The side bounds are LeftSideX and its mirror −LeftSideX, and the back bound is
				// BackLineZ. This reads courtZones without a null check.
				characterPreparing.Init(characterStartPos, ballStartPos, meetingPoint, courtZones.LeftSideX, -courtZones.LeftSideX, courtZones.BackLineZ);
			}
		}

		/// <summary>
		/// Forwards the opponent and ball data only while the ball is this player's, but checks for
		/// a return request on every frame. ReturnIsRightSide is passed as the hit's isForehand
		/// argument.
		/// </summary>
		void UpdateStatePreparing()
		{
			if (!characterPreparing)
			{
				return;
			}

			if (ballManager != null && ballManager.IsBallForPlayer(IsPlayerA))
			{
				characterPreparing.ReportOpponentPos(opponentPos);
				characterPreparing.ReportBallPos(ballManager.BallStartHorPos, ballManager.BallTargetHorPos, ballManager.BallCurHorPos);
			}

			if (characterPreparing.ReturnRequested)
			{
				ToggleStateHit(characterPreparing.ReturnDirection, characterPreparing.ReturnAccuracy, characterPreparing.ReturnPower, characterPreparing.ReturnHitType, Vector3.zero, characterPreparing.ReturnIsRightSide);
			}
		}

		/// <summary>
		/// Public entry point for reactions. It uses this character's right receiving spot and
		/// requires courtZones.
		/// </summary>
		public void ToggleStateReaction(GameCharacterReactionType reactionType)
		{
			currentState = GameCharacterStateType.Reaction;
			EnableDisableStateComponents();

			UpdateCameraMode();
			if (characterReaction)
			{
				characterReaction.Init(courtZones.RightReceivingPos, reactionType);
			}
		}

		/// <summary>
		/// Reaction has no per-frame logic here. The character stays in it until PrepareForGame, a
		/// tutorial step or the tutorial serve timer toggles another state.
		/// </summary>
		void UpdateStateReaction()
		{
			if (!characterReaction)
			{
				return;
			}
		}

		/// <summary>
		/// The AI multiplier scales the power before the serve target is chosen, so a stronger
		/// serve can land elsewhere. The golden trail is turned off, and the human hit event gets
		/// the unscaled power.
		/// </summary>
		void MakeServe(Vector3 ballPos, float aim, float power)
		{
			float finalPower = power;

			finalPower *= GetPowerMulitplier();

			Vector3 finalTargetPos = Vector3.zero;
			if (courtZones != null)
			{
				finalTargetPos = courtZones.GetServingTargetPos(aim, finalPower, isRightServingPosition);
			}

			bool opponentIsPlayerA = !isPlayerA;
			if (ballManager != null)
			{
				ballManager.GoldenTrailMode = false;
				ballManager.ServeBallToOpponent(ballPos, finalTargetPos, finalPower, opponentIsPlayerA);
			}

			if (!IsAi)
			{
				GameEventsHub.LocalCharacterHit.Invoke(power, isMale);
			}

		}

		/// <summary>
		/// Builds the return in order: AI multiplier, shake above 0.85, zero power at empty
		/// stamina, stamina cost, then target. Humans outside a tutorial then get racket accuracy
		/// and power, and every hitter gets the combo multiplier and the grass bonus. For example,
		/// 0.8 after the racket step, with a combo multiplier of 1.2 on grass, gives 0.8 × 1.2 ×
		/// 1.1 = 1.056.
		/// </summary>
		void MakeReturnHit(Vector3 hitDirection, float hitPower, BallHitType hitType)
		{
			if (!IsAi)
			{
				// The tutorial trigger gets the raw power, before any multiplier.
				RGTutorial_StaticTriggersHub.InvokeOnPlayerReturnsBall(hitPower);
			}

			float finalHitPower = hitPower;

			// adjust power 
			finalHitPower *= GetPowerMulitplier();

			if (finalHitPower > 0.85f)
			{
				onSingleShakeRequest.Invoke();
			}

			// Stamina is checked before this hit's cost is taken. With stamina 5 and a price of
			// 10, this hit keeps full power and leaves stamina at 0, and the next hit has power 0.
			if (StaminaPointsCur <= float.Epsilon)
			{
				finalHitPower = 0f;
			}

			// Reduce stamina system.
			StaminaPointsCur = System.Math.Max(StaminaPointsCur - StaminaPointsCalculator.GetHitPrice(hitType, hitPower), 0.0f);

			Vector3 finalTargetPos = Vector3.zero;
			if (courtZones != null)
			{
				finalTargetPos = courtZones.GetReturnTargetPos(transform.position, hitDirection, finalHitPower, hitType);
			}

			// =========
			//      Racket range
			// =========
			bool accountRacketRangeLimitation = true;

			if (IsAi)
			{
				accountRacketRangeLimitation = false;

			}
			else
			{
				if (tutorialEventHook)
				{
					if (tutorialEventHook.StateInfo != null)
					{
						if (tutorialEventHook.StateInfo.IsTutorialActive)
						{
							accountRacketRangeLimitation = false;
						}
					}
				}
			}
			
			if (accountRacketRangeLimitation)
			{
				// A target already outside the court skips racket accuracy.
				if (!CourtZones.IsInCourt(finalTargetPos))
				{
					accountRacketRangeLimitation = false;
				}
			}

			if (accountRacketRangeLimitation == true)
			{
				// Reads UserDataManager without null checks and finds the racket by its label. If
				// no racket matches, only an error is logged and the target stays unchanged.
				string racketName = UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket;
				List<RacketData> racketList = UserDataManager.Instance.ItemManager.GetRackets();
				RacketData racketData = racketList.Find(rd => { return rd.Label == racketName; });

				if (racketData != null)
				{
					finalTargetPos = RacketAccuracy.AffectTargetPos(finalTargetPos, racketData.Accuracy);
				}
				else
				{
					Debug.LogError("Racket not found: " + racketName);
				}
			}

			if (IsAi)
			{
				if (!CourtZones.IsInCourt(finalTargetPos))
				{
					// An AI target outside the court is clamped into this box instead of being
					// sent out.
					finalTargetPos.x = Mathf.Clamp(finalTargetPos.x, -4.26f, 4.26f);
					finalTargetPos.z = Mathf.Clamp(finalTargetPos.z, -12.04f, 12.04f);
				}
			}


			bool considerRacketPowerLimitation = true;

			if (IsAi)
			{
				considerRacketPowerLimitation = false;
			}
			else
			{
				if (tutorialEventHook)
				{
					if (tutorialEventHook.StateInfo != null)
					{
						if (tutorialEventHook.StateInfo.IsTutorialActive)
						{
							considerRacketPowerLimitation = false;
						}
					}
				}
			}

			if (considerRacketPowerLimitation)
			{
				string racketName = UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket;
				List<RacketData> racketList = UserDataManager.Instance.ItemManager.GetRackets();
				RacketData racketData = racketList.Find(rd => { return rd.Label == racketName; });

				if (racketData != null)
				{
					finalHitPower = RacketPower.AffectPower(finalHitPower, racketData.Power);
				}
				else
				{
					Debug.LogError("Racket not found: " + racketName);
				}

			}

			//add combo
			if (comboSystem != null)
			{
				// The combo multiplier applies to AI hits too, even though only humans get the HUD
				// event.
				finalHitPower *= comboSystem.CurrentMultiplier;
			}

			// Grass Surface
			if (InOutGameExchangeLayer.SurfaceType == CourtSurfaceType.Grass)
			{
				finalHitPower *= 1.1f;
			}


			bool opponentIsPlayerA = !isPlayerA;
			if (comboSystem != null)
			{
				// A streak of 3 or more turns on the golden trail for this return, and shorter
				// streaks turn it off.
				if (comboSystem.CurrentStreakLength >= 3)
				{
					ballManager.GoldenTrailMode = true;
				}
				else
				{
					ballManager.GoldenTrailMode = false;
				}
			}
			ballManager.ReturnBallToOpponent(ballManager.BallCurPos, finalTargetPos, finalHitPower, opponentIsPlayerA, hitType);

			if (!IsAi)
			{
				GameEventsHub.LocalCharacterHit.Invoke(finalHitPower, isMale);
			}
		}

		/// <summary>
		/// Both sides must use the same order, current then max. The owner writes and remote copies
		/// read.
		/// </summary>
		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			if (stream.isReading)
			{
				StaminaPointsCur = (float)stream.ReceiveNext();
				StaminaPointsMax = (float)stream.ReceiveNext();
			}
			else
			{
				stream.SendNext(StaminaPointsCur);
				stream.SendNext(StaminaPointsMax);
			}
		}


		/// <summary>
		/// Draws the diagonals of the drop, regular and lob target rectangles in cyan, magenta and
		/// yellow, 0.1 above the ground.
		/// </summary>
		void DebugDrawZones()
		{
			if (courtZones == null)
			{
				return;
			}

			Vector3 min = courtZones.DropReturnTargetMin;
			Vector3 max = courtZones.DropReturnTargetMax;
			Vector3 p1 = new Vector3(min.x, 0f, max.z);
			Vector3 p2 = new Vector3(max.x, 0f, min.z);
			min.y = 0.1f;
			p1.y = 0.1f;
			max.y = 0.1f;
			p2.y = 0.1f;
			Debug.DrawLine(min, max, Color.cyan);
			Debug.DrawLine(p1, p2, Color.cyan);

			Vector3 min2 = courtZones.RegularReturnTargetMin;
			Vector3 max2 = courtZones.RegularReturnTargetMax;
			Vector3 p12 = new Vector3(min2.x, 0f, max2.z);
			Vector3 p22 = new Vector3(max2.x, 0f, min2.z);
			min2.y = 0.1f;
			p12.y = 0.1f;
			max2.y = 0.1f;
			p22.y = 0.1f;
			Debug.DrawLine(min2, max2, Color.magenta);
			Debug.DrawLine(p12, p22, Color.magenta);

			Vector3 min3 = courtZones.LobReturnTargetMin;
			Vector3 max3 = courtZones.LobReturnTargetMax;
			Vector3 p13 = new Vector3(min3.x, 0f, max3.z);
			Vector3 p23 = new Vector3(max3.x, 0f, min3.z);
			min3.y = 0.1f;
			p13.y = 0.1f;
			max3.y = 0.1f;
			p23.y = 0.1f;
			Debug.DrawLine(min3, max3, Color.yellow);
			Debug.DrawLine(p13, p23, Color.yellow);
		}

		/// <summary>
		/// Stored for UpdateStatePreparing and has no other effect.
		/// </summary>
		public void ReportOpponentPos(Vector3 opponentPos)
		{
			this.opponentPos = opponentPos;
		}

		public void ReportScore(int thisPoints, int opponentPoints)
		{
		}

		
		/// <summary>
		/// In a tutorial step's start, the AI serves for the move-towards-ball and return-X-times
		/// steps, and a human serves for the move-arrow step.
		/// </summary>
		void OnTutorialStepBegin(RGTutorial_StepId stepId)
		{
			if (IsAi)
			{
				if (stepId == RGTutorial_StepId.MoveTowardsTheBall_Task ||
					stepId == RGTutorial_StepId.ReturnTheBallXTimes_Task)
				{
					ToggleStateServing();
				}
			}
			else
			{
				if (stepId == RGTutorial_StepId.MoveArrow_Task)
				{
					ToggleStateServing();
				}
			}	
		}

		/// <summary>
		/// Ends the same steps handled at start by switching back to movement with zero inertia.
		/// </summary>
		void OnTutorialStepEnd(RGTutorial_StepId stepId)
		{
			if (IsAi)
			{
				if (stepId == RGTutorial_StepId.MoveTowardsTheBall_Task ||
					stepId == RGTutorial_StepId.ReturnTheBallXTimes_Task)
				{
					ToggleStateMovement(Vector3.zero);
				}
			}
			else
			{
				if (stepId == RGTutorial_StepId.MoveArrow_Task)
				{
					ToggleStateMovement(Vector3.zero);
				}
			}
		}

		/// <summary>
		/// Arms or clears the one-shot 50% miss applied in UpdateStateHit.
		/// </summary>
		public void EnableOftenMissMode(bool modeEnabled)
		{
			oftenMissModeEnabled = modeEnabled;
		}

		/// <summary>
		/// Set by UpdateStateHit when the AI returns a drop. UpdateStateMovement pins the AI's
		/// target z to this value until a lob arrives, and PrepareForGame clears it.
		/// </summary>
		bool isStayNextToNetMode_AiOnly = false;
		float stayNextToNetTargetZ_AiOnly = 0f;
        /// <summary>
        /// Set to 0 in Start. It feeds the racket front and back reach in UpdateStateHit and the
        /// preparing component.
        /// </summary>
        float racketRangeFactor;
	}
}
