/*
 * Moves the ball along a scripted flight instead of physics. StartMoving sets the start and target
 * ground points, the duration, the peak height and the hit type. Each Update advances a timer and
 * places the ball through UpdateCurrentPosition, which lerps horizontally and adds the height from
 * the hit type's AnimationCurve. When the timer reaches the duration, the ball counts a ground
 * hit, sets miss types, and chains a shorter, lower bounce flight using per-hit-type factors.
 * Tutorial pause events and non-moving mode freeze Update, and LateUpdate shows a hit marker at
 * the target for the local player's ball.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class LocalBall : MonoBehaviour{
	
							/// <summary>
							/// When true, Update does nothing, both factor getters return 1,
							/// NextTargetHorizontalPos returns zero and the hit marker is hidden;
							/// only EnableNonMovingMode and DisableNonMovingMode change it.
							/// </summary>
							private bool			isNonMovingModeEnabled;
	
		[SerializeField]	private Transform 		ballModelTransform;
	
		[SerializeField]	private Transform 		hitMarkerTransform;

		[SerializeField]	private Transform 		ballImpactPrefab;
	
		[SerializeField]	private DebugTrajectoryDrawer	
														dbgTrajectoryDrawer = null;

		[SerializeField]	private AnimationCurve 	serveCurve;
		[SerializeField]	private AnimationCurve 	regularReturnCurve;
		[SerializeField]	private AnimationCurve 	smashHitCurve;
		[SerializeField]	private AnimationCurve 	lobReturnCurve;
		[SerializeField]	private AnimationCurve 	dropReturnCurve;
		[SerializeField]	private AnimationCurve	dropBounceCurve;
		[SerializeField]	private AnimationCurve	lobBounceCurve;

		[SerializeField]	private TrailRenderer	regularTrailRenderer = null;

		[SerializeField]	private ParticleSystem	goldenTrailParticles = null;

		/// <summary>
		/// The y of the start point; its contribution fades linearly to zero over the flight and is
		/// reset to 0 on every bounce.
		/// </summary>
		private float 			startHeight				= 0.0f;

		private float 			flightDuration			= 0f;
		private float 			flightTimer				= 0f;

		private float 			maximumHeight 			= 0.0f;

		/// <summary>
		/// Skips the net check for exactly one Update after StartMoving; every Update clears it
		/// afterwards.
		/// </summary>
		private bool 			firstNetCheckAfterStart	= false;
		private bool						isPaused 				= false;

		private BallMissType 	missType = BallMissType.None;
		private BallHitType 	currentHitType = BallHitType.None;

		
		
		private Vector3         startHorizontalPos      = Vector3.zero;
		private Vector3         targetHorizontalPos     = Vector3.zero;
		private Vector3         currentHorizontalPos    = Vector3.zero;

		/// <summary>
		/// Unlike currentHitType, which keeps the value passed to StartMoving, this one is
		/// rewritten on each bounce to Regular, LobBounce or DropBounce so the next flight uses the
		/// matching curve and factors.
		/// </summary>
		private BallHitType 	hitType = BallHitType.None;

		/// <summary>
		/// Multipliers on maximumHeight per bounce: a regular shot peaking at 4 then peaks at 1,
		/// then at 0.25.
		/// </summary>
		private readonly float	REGULAR_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR = 0.25f;
		private readonly float	SMASH_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR = 0.25f;
		private readonly float	LOB_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR = 0.55f;
		private readonly float	DROP_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR = 0.5f;

		/// <summary>
		/// Each bounce flight covers the previous flight's ground vector times this factor, in the
		/// same direction.
		/// </summary>
		private readonly float	REGULAR_HIT_BOUNCE_DIST_FACTOR = 0.75f;
		private readonly float	SMASH_HIT_BOUNCE_DIST_FACTOR = 0.75f;
		private readonly float	LOB_HIT_BOUNCE_DIST_FACTOR = 0.65f;
		private readonly float	DROP_HIT_BOUNCE_DIST_FACTOR = 0.1f;

		/// <summary>
		/// Each bounce flight's ground speed is the previous flight's speed times this factor.
		/// </summary>
		private readonly float	REGULAR_HIT_BOUNCE_SPEED_FACTOR = 0.75f;
		private readonly float	SMASH_HIT_BOUNCE_SPEED_FACTOR = 0.75f;
		private readonly float	LOB_HIT_BOUNCE_SPEED_FACTOR = 0.65f;
		private readonly float	DROP_HIT_BOUNCE_SPEED_FACTOR = 0.08f;

		
		public BallMissType MissType				    		{ get { return missType;                } }
		
		/// <summary>
		/// Reset to false by StartMoving for each new flight.
		/// </summary>
		public bool IsMissProcessedAlready                      { get; set; }

		public bool				IsForPlayerA					{ get; private set; }
        
		public Vector3          StartHorizontalPos              { get { return startHorizontalPos;      } }             // Vector3(x, 0.0f, z)
        public Vector3          TargetHorizontalPos             { get { return targetHorizontalPos;     } }             // Vector3(x, 0.0f, z)
        public Vector3          CurrentHorizontalPos            { get { return currentHorizontalPos;    } }             // Vector3(x, 0.0f, z)
        
        public int              GroundHitsNum                   { get; private set; }
        
		public BallHitType		CurrentHitType					{ get { return currentHitType; } }


//////////////////////////////////////////////////////////////////////

		void OnTutorialRequestsPauseReaction ()
		{
			isPaused = true;
		}

		void OnTutorialRequestsResumeReaction ()
		{
			isPaused = false;
		}
		
		public bool GoldenTrailMode
		{
			set
			{
				// Only a setter exists; a missing particle system makes it a no-op.
				if (goldenTrailParticles)
				{
					if (value)
					{
						goldenTrailParticles.Play ();
					}
					else
					{
						goldenTrailParticles.Stop ();
					}
				}
			}
		}		

        #region MonoBehaviour functions

		void Awake()
		{
			
		}

		void OnEnable()
		{
			// Paired with the removals in OnDisable, so a disabled ball ignores tutorial pause and
			// resume events.
			GameEventsHub.OnTutorialRequestsPause.AddListener (OnTutorialRequestsPauseReaction);
			GameEventsHub.OnTutorialRequestsResume.AddListener (OnTutorialRequestsResumeReaction);
		}

		void OnDisable()
		{
			GameEventsHub.OnTutorialRequestsPause.RemoveListener (OnTutorialRequestsPauseReaction);
			GameEventsHub.OnTutorialRequestsResume.RemoveListener (OnTutorialRequestsResumeReaction);
		}

		void Update()
		{
			// The timer does not advance while paused, so the flight resumes from the same point.
			if (isPaused)
			{
				return;
			}
			
			if (isNonMovingModeEnabled)
			{
				return;
			}

			bool bounceOccuredThisFrame = false;

			// Clamping to the duration makes UpdateCurrentPosition evaluate t at 1, so the ball
			// lands exactly on the target before the bounce is set up.
			flightTimer += Time.deltaTime;
			if (flightTimer >= flightDuration)
			{
				flightTimer = flightDuration;
				bounceOccuredThisFrame = true;

				// Fires on every landing, including later bounces, not only the first.
				GameEventsHub.BallGroundHit.Invoke ();

				if (InOutGameExchangeLayer.SurfaceType == CourtSurfaceType.Clay)
				{
					Instantiate (ballImpactPrefab, transform.position, ballImpactPrefab.rotation);
				}
			}

			float prevZ = transform.position.z;

			UpdateCurrentPosition();

			if (!firstNetCheckAfterStart)
			{
				// A product of zero or less means z changed sign or reached zero this frame, i.e.
				// the ball crossed the z = 0 plane; crossing below 0.65 height marks NetHit but
				// does not stop the flight.
				if ((transform.position.z * prevZ) <= (0.0f)) 
				{
					if (transform.position.y < 0.65f)
					{
						missType = BallMissType.NetHit;
					}
				}
			}

			firstNetCheckAfterStart = false;

			if (bounceOccuredThisFrame)
			{
				GroundHitsNum++;

				// Only the first landing is tested against the court; any later landing overwrites
				// missType with TwoGroundHits, replacing an earlier OffCourtHit or NetHit.
				if (GroundHitsNum == 1)
				{
					if (!CourtZones.IsInCourt(transform.position))
					{
						GameEventsHub.OffCourtGroundHit.Invoke ();

						missType = BallMissType.OffCourtHit;
					}
				}
				else if (GroundHitsNum >= 2)
				{
					missType = BallMissType.TwoGroundHits;

				}

				// For example, a 20 unit flight lasting 1 s gives speed 20; a regular factor of
				// 0.75 gives 15, the next target lies 15 units further, and the new duration is 15
				// / 15 = 1 s.
				float currentFullSpeed = (targetHorizontalPos - startHorizontalPos).magnitude / flightDuration;
				

				float newSpeed = currentFullSpeed * GetSpeedFactorByHitType(hitType);

				Vector3 nextStartHorizontalPos = targetHorizontalPos;
				// This must be read before startHorizontalPos and targetHorizontalPos are replaced
				// and before hitType changes below, since it uses the current pair and type.
				targetHorizontalPos = NextTargetHorizontalPos;

				startHorizontalPos = nextStartHorizontalPos;
				startHeight = 0.0f;
				targetHorizontalPos.y = 0.0f;

				flightTimer = 0.0f;
				flightDuration = (targetHorizontalPos - startHorizontalPos).magnitude / newSpeed;

				float newMaxHeightLoosingFactor = 0.0f;
				// Serve, Volley and Smash bounce as Regular, while Lob and Drop turn into their
				// bounce variants; unknown types keep the factor 0, so the ball flattens.
				switch (hitType)
				{
					case BallHitType.Serve:
					case BallHitType.Volley:
					case BallHitType.Regular:
						newMaxHeightLoosingFactor = REGULAR_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR;
						hitType = BallHitType.Regular;
						break;
					case BallHitType.Smash:
						newMaxHeightLoosingFactor = SMASH_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR;
						hitType = BallHitType.Regular;
						break;
					case BallHitType.Lob:
					case BallHitType.LobBounce:
						newMaxHeightLoosingFactor = LOB_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR;
						hitType = BallHitType.LobBounce;
						break;
					case BallHitType.Drop:
					case BallHitType.DropBounce:
						newMaxHeightLoosingFactor = DROP_HIT_GROUNDHIT_HEIGHT_LOOSING_FACTOR;
						hitType = BallHitType.DropBounce;
						break;
					default:
						Debug.LogError("Unknown ball hit type: " + hitType.ToString());
						break;
				}

				maximumHeight *= newMaxHeightLoosingFactor;
			}
		}

		public Vector3 NextTargetHorizontalPos
		{
			get
			{
				// Extends the current flight's ground vector past the target by the hit type's
				// distance factor.
				if (isNonMovingModeEnabled)
				{
					return Vector3.zero;
				}

				Vector3 directionVector = (targetHorizontalPos - startHorizontalPos);
				
				float distBeforeBounceFactor = GetDistFactorByHitType(hitType);
				Vector3 nextTargetPos = targetHorizontalPos + directionVector * distBeforeBounceFactor;

				return nextTargetPos;
			}
		}

		/// <summary>
		/// Unknown types log an error and fall back to 1, leaving speed unchanged.
		/// </summary>
		private float GetSpeedFactorByHitType(BallHitType hitType)
		{
			if (isNonMovingModeEnabled)
			{
				return 1;
			}

			float result = 1;

			switch (hitType)
			{
				case BallHitType.Serve:
				case BallHitType.Volley:
				case BallHitType.Regular:
					result = REGULAR_HIT_BOUNCE_SPEED_FACTOR;
					break;
				case BallHitType.Smash:
					result = SMASH_HIT_BOUNCE_SPEED_FACTOR;
					break;
				case BallHitType.Lob:
				case BallHitType.LobBounce:
					result = LOB_HIT_BOUNCE_SPEED_FACTOR;
					break;
				case BallHitType.Drop:
				case BallHitType.DropBounce:
					result = DROP_HIT_BOUNCE_SPEED_FACTOR;
					break;
				default:
					Debug.LogError("Unknown ball hit type: " + hitType.ToString());
					break;
			}

			return result;
		}

		private float GetDistFactorByHitType(BallHitType hitType)
		{
			if (isNonMovingModeEnabled)
			{
				return 1;
			}

			float result = 1;

			switch (hitType)
			{
				case BallHitType.Serve:
				case BallHitType.Volley:
				case BallHitType.Regular:
					result = REGULAR_HIT_BOUNCE_DIST_FACTOR;
					break;
				case BallHitType.Smash:
					result = SMASH_HIT_BOUNCE_DIST_FACTOR;
					break;
				case BallHitType.Lob:
				case BallHitType.LobBounce:
					result = LOB_HIT_BOUNCE_DIST_FACTOR;
					break;
				case BallHitType.Drop:
				case BallHitType.DropBounce:
					result = DROP_HIT_BOUNCE_DIST_FACTOR;
					break;
				default:
					Debug.LogError("Unknown ball hit type: " + hitType.ToString());
					break;
			}

			return result;
		}


		private void UpdateCurrentPosition()
			{
			
			
			
				// The clamp keeps the ball at the target if the timer overshoots.
				float t = Mathf.Clamp (flightTimer / flightDuration, 0, 1);
				currentHorizontalPos = Vector3.Lerp(startHorizontalPos, targetHorizontalPos, t);
				
				float curvedTValue = 0.0f;
				
				// Serve and Volley share a curve; a type outside this list logs an error and
				// leaves only the fading start height.
				if ((hitType == BallHitType.Serve) || (hitType == BallHitType.Volley))
				{
					curvedTValue = maximumHeight * serveCurve.Evaluate (t);
				}
				else if (hitType == BallHitType.Regular)
				{
					curvedTValue = maximumHeight * regularReturnCurve.Evaluate (t);
				}
				else if (hitType == BallHitType.Smash)
				{
					curvedTValue = maximumHeight * smashHitCurve.Evaluate (t);
				}
				else if (hitType == BallHitType.Drop)
				{
					curvedTValue = maximumHeight * dropReturnCurve.Evaluate (t);
				}
				else if (hitType == BallHitType.Lob)
				{
					curvedTValue = maximumHeight * lobReturnCurve.Evaluate (t);
				}
				else if (hitType == BallHitType.DropBounce)
				{
					curvedTValue = maximumHeight * dropBounceCurve.Evaluate (t);
				}
				else if (hitType == BallHitType.LobBounce)
				{
					curvedTValue = maximumHeight * lobBounceCurve.Evaluate (t);
				}
				else
				{
					Debug.LogError ("Unknown hitType: " + hitType.ToString ());
				}

				float elevation = curvedTValue;
				// For example, with startHeight 1 and t 0.5, the fade adds 0.5 on top of the curve
				// height.
				elevation += Mathf.Lerp (startHeight, 0, t);
			
				Vector3 targetPos = new Vector3(currentHorizontalPos.x, elevation, currentHorizontalPos.z);
			
			
				transform.position = targetPos;
			}

		void LateUpdate()
			{

				bool shouldHitmarkerBeVisible = true;
				
				if (isNonMovingModeEnabled)
				{
					shouldHitmarkerBeVisible = false;
				}
				
				// The marker shows only for the ball assigned to the local player and never in
				// non-moving mode.
				if (IsForPlayerA != InOutGameExchangeLayer.IsLocalPlayerA)
				{
					shouldHitmarkerBeVisible = false;
				}

				if (hitMarkerTransform != null)
				{
					if (shouldHitmarkerBeVisible)
					{
						hitMarkerTransform.gameObject.SetActive (true);
						// The target's y is always 0, so the marker sits on the ground where the
						// ball will land.
						hitMarkerTransform.transform.position = targetHorizontalPos;
					}
					else
					{
						hitMarkerTransform.gameObject.SetActive (false);
					}
				}
			}
			
			#endregion

        #region Public functions

		/// <summary>
		/// targetHorizontalPos && startPos - only x and z coords should be considered; y coord will be set to 0.0 anyway
		/// </summary>
		public void StartMoving(Vector3 startPos, Vector3 targetHorizontalPos, float flightDuration, float maxHeight, BallHitType hitType, bool isForPlayerA)
			{
				// All flight fields are set before UpdateCurrentPosition, so the ball snaps to the
				// new start at t 0 in the same call.
				currentHitType = hitType;

				missType = BallMissType.None;
				IsMissProcessedAlready = false;
				
				firstNetCheckAfterStart = true;

				if (dbgTrajectoryDrawer != null)
				{
					dbgTrajectoryDrawer.StartNewTrajectory(Color.white);
				}

				this.hitType = hitType;

				GroundHitsNum = 0;

				IsForPlayerA = isForPlayerA;
			
				startHorizontalPos = startPos;
				// The start height is taken from startPos.y before y is zeroed for the horizontal
				// point.
				startHeight = startHorizontalPos.y;
				startHorizontalPos.y        = 0.0f;
			
				this.targetHorizontalPos    = targetHorizontalPos;
				this.targetHorizontalPos.y  = 0.0f;
			
				currentHorizontalPos        = startHorizontalPos;
			
			
			
				maximumHeight               = maxHeight;
			
				flightTimer                 = 0f;
				this.flightDuration         = flightDuration;
			
				UpdateCurrentPosition();

				// The trail is cleared after the ball is placed at the new start, so old trail
				// points are dropped.
				if (regularTrailRenderer != null)
				{
					regularTrailRenderer.Clear();
				}
			}

		public void ChangeAssignment(bool isForPlayerA)
			{
				// This affects only IsForPlayerA and therefore the hit marker's visibility.
				IsForPlayerA = isForPlayerA;
			}

		/// <summary>
		/// Flight fields are left as they are; only the trails stop and the ball is moved to the
		/// given point.
		/// </summary>
		public void EnableNonMovingMode(Vector3 worldPosition)
			{
				if (regularTrailRenderer != null) { regularTrailRenderer.Clear(); }
				if (goldenTrailParticles) { goldenTrailParticles.Stop(); }

				isNonMovingModeEnabled = true;
				transform.position = worldPosition;
			}
		
		public bool IsBallMovingOverTheCourt
			{
				get
					{
						return isNonMovingModeEnabled == false;
					}
			}

		/// <summary>
		/// The timer and targets are not reset, so movement resumes from the stored flight unless
		/// StartMoving is called; golden particles are not restarted here.
		/// </summary>
		public void DisableNonMovingMode()
			{
				if (regularTrailRenderer != null) { regularTrailRenderer.Clear(); }

				isNonMovingModeEnabled = false;
			}
		
        #endregion
    }
}
