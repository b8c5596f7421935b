/*
 * Owns the single local ball instance and exposes its state through accessors that return defaults
 * when no ball exists. Serve and return methods turn a power value into a flight speed (and, for
 * returns, a peak height) for each hit type. They scale the speed by a per-level factor and divide
 * distance by it to get the flight duration. ShootBall launches the ball locally and sends the
 * same launch to the other client by RPC while in a room. The ball is created lazily on first
 * launch or placement, and destroyed on both machines after more than two ground hits.
 */
using Photon;
using UnityEngine;

namespace Selrolor.WelnoNex {
	// The class manages LocalBall prefab instances which are placed in a scene.
	// There can be up to 2 LocalBalls at the time: for Player A and for Player B.
	// Each Player's script talk in privacy with its machine's BallManager instance,
	// without knowing and caring if second LocalBall instance exists (on another machine).
	[RequireComponent(typeof(PhotonView))]
	public class NetworkedBallManager : PunBehaviour, IPunObservable {
		private const float DEBUG_SLOWDOWN_FACTOR = 1f;
		private const float ANTI_LATENCY_OFFSET = 0.35f;

		private const float NICOLAS_SPEED_FACTOR = 0.7f;

		private const float WEAK_SERVE_FLIGHT_SPEED = 8.4f;
		private const float BEST_SERVE_FLIGHT_SPEED = 21f;

		private const float WEAK_VOLLEY_RETURN_FLIGHT_SPEED = 8.4f;
		private const float BEST_VOLLEY_RETURN_FLIGHT_SPEED = 21f;
		private const float WEAK_REGULAR_RETURN_FLIGHT_SPEED = 5.6f;
		private const float BEST_REGULAR_RETURN_FLIGHT_SPEED = 17.5f;
		private const float WEAK_SMASH_RETURN_FLIGHT_SPEED = 11.2f;
		private const float BEST_SMASH_RETURN_FLIGHT_SPEED = 28f;
		private const float WEAK_LOB_RETURN_FLIGHT_SPEED = 7f;
		private const float BEST_LOB_RETURN_FLIGHT_SPEED = 11.2f;
		private const float WEAK_DROP_RETURN_FLIGHT_SPEED = 3.9199998f;
		private const float BEST_DROP_RETURN_FLIGHT_SPEED = 12.25f;

		private const float WEAK_VOLLEY_RETURN_FLIGHT_HEIGHT = 1.5f;
		private const float BEST_VOLLEY_RETURN_FLIGHT_HEIGHT = 1f;
		private const float WEAK_REGULAR_RETURN_FLIGHT_HEIGHT = 1.5f;
		private const float BEST_REGULAR_RETURN_FLIGHT_HEIGHT = 1f;
		private const float WEAK_SMASH_RETURN_FLIGHT_HEIGHT = 1.5f;
		private const float BEST_SMASH_RETURN_FLIGHT_HEIGHT = 1f;
		private const float WEAK_LOB_RETURN_FLIGHT_HEIGHT = 6f;
		private const float BEST_LOB_RETURN_FLIGHT_HEIGHT = 3f;
		private const float WEAK_DROP_RETURN_FLIGHT_HEIGHT = 2f;
		private const float BEST_DROP_RETURN_FLIGHT_HEIGHT = 1.5f;

		private const float WEAK_DROP_BOUNCE_FLIGHT_HEIGHT = 2f;
		private const float BEST_DROP_BOUNCE_FLIGHT_HEIGHT = 1.5f;
		private const float WEAK_LOB_BOUNCE_FLIGHT_HEIGHT = 2f;
		private const float BEST_LOB_BOUNCE_FLIGHT_HEIGHT = 1.5f;

		// A reference to a LocalBall prefab which gets instantiated locally or broadcasted.
		[SerializeField]
		private LocalBall localBallPrefab;

		// A reference to a LocalBall instance (which might be instantiated on the other machine) to be controlled by this BallManager.
		private LocalBall localBall;

		/// <summary>
		/// These accessors return neutral defaults (None, false, zero) when no ball exists, so
		/// callers can poll before a launch or after the ball is destroyed.
		/// </summary>
		public BallMissType BallMissType {
			get { return localBall ? localBall.MissType : BallMissType.None; }
		}

		public bool IsBallMissProcessedAlready {
			get { return localBall && localBall.IsMissProcessedAlready; }
			// Setting this does nothing when no ball exists.
			set {
				if (localBall) {
					localBall.IsMissProcessedAlready = value;
				}
			}
		}

		public bool IsBallForPlayer(bool isPlayerA) {
			return localBall && localBall.IsForPlayerA == isPlayerA;
		}

		public BallHitType CurrentHitType {
			get { return localBall ? localBall.CurrentHitType : BallHitType.None; }
		}

		public Vector3 BallCurPos {
			get { return localBall ? localBall.transform.position : Vector3.zero; }
		}

		public Vector3 BallCurHorPos {
			get { return localBall ? localBall.CurrentHorizontalPos : Vector3.zero; }
		}

		public Vector3 BallStartHorPos {
			get { return localBall ? localBall.StartHorizontalPos : Vector3.zero; }
		}

		public Vector3 BallTargetHorPos {
			get { return localBall ? localBall.TargetHorizontalPos : Vector3.zero; }
		}

		public Vector3 BallNextTargetPos {
			get { return localBall ? localBall.NextTargetHorizontalPos : Vector3.zero; }
		}

		public int BallGroundHitsNum {
			get { return localBall ? localBall.GroundHitsNum : 0; }
		}

		/// <summary>
		/// Each launch sets this to distance over flight duration; locally that duration includes
		/// the anti-latency padding.
		/// </summary>
		public float BallVelocity { get; set; }

		public bool BallExists {
			get { return localBall != null; }
		}

		public bool GoldenTrailMode {
			set {
				if (localBall) {
					localBall.GoldenTrailMode = value;
				}
			}
		}

		public void SetBallStaticPos(Vector3 worldPos) {
			if (localBall == null) {
				// Placing the ball before any launch creates it, so later launches reuse the same
				// instance.
				localBall = Instantiate(localBallPrefab);
			}
			localBall.transform.position = worldPos;
		}

		public void ServeBallToMe(Vector3 fromPos, Vector3 targetPos, float power, bool isForPlayerA) {
			float distance = (targetPos - fromPos).magnitude;
			// LerpUnclamped extrapolates for power outside 0..1. For example, power 0.5 gives 8.4
			// + 0.5 × 12.6 = 14.7, and power 1.2 gives 23.52.
			float speed = Mathf.LerpUnclamped(WEAK_SERVE_FLIGHT_SPEED, BEST_SERVE_FLIGHT_SPEED, power);
			speed *= PerLevelBallSpeedFactor();
			// For example, a distance of 14.7 at power 0.5 with a level factor of 1 gives a 1 s
			// flight. A zero speed would give an infinite duration, since float division does not
			// throw.
			ShootBall(fromPos, targetPos, distance / speed, fromPos.y, BallHitType.Serve, isForPlayerA);
		}

		public void ServeBallToOpponent(Vector3 fromPos, Vector3 targetPos, float power, bool isForPlayerA) {
			float distance = (targetPos - fromPos).magnitude;
			float speed = Mathf.LerpUnclamped(WEAK_SERVE_FLIGHT_SPEED, BEST_SERVE_FLIGHT_SPEED, power);
			speed *= PerLevelBallSpeedFactor();
			// The flight starts at ground level below the hitter, while fromPos.y is used as the
			// peak height; the distance is still measured from the raised point.
			Vector3 ballStartPos = new Vector3(fromPos.x, 0f, fromPos.z);
			ShootBall(ballStartPos, targetPos, distance / speed, fromPos.y, BallHitType.Serve, isForPlayerA);
		}

		public void ReturnBallToOpponent(Vector3 fromPos, Vector3 targetPos, float power, bool isForPlayerA, BallHitType hitType) {
			// These defaults apply only to an unknown hit type: the speed then equals power and
			// the peak height is 0.
			float weakSpeed = 0f;
			float bestSpeed = 1f;
			float height = 0f;
			if (hitType == BallHitType.Volley) {
				// The clamped height shrinks as power grows, so stronger hits fly flatter: a
				// volley peaks at 1.5 with power 0 and at 1 with power 1.
				height = Mathf.Lerp(WEAK_VOLLEY_RETURN_FLIGHT_HEIGHT, BEST_VOLLEY_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_VOLLEY_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_VOLLEY_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Regular || hitType == BallHitType.None) {
				height = Mathf.Lerp(WEAK_REGULAR_RETURN_FLIGHT_HEIGHT, BEST_REGULAR_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_REGULAR_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_REGULAR_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Smash) {
				// Smash uses the regular return heights with faster speeds.
				height = Mathf.Lerp(WEAK_REGULAR_RETURN_FLIGHT_HEIGHT, BEST_REGULAR_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_SMASH_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_SMASH_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Lob) {
				height = Mathf.Lerp(WEAK_LOB_RETURN_FLIGHT_HEIGHT, BEST_LOB_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_LOB_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_LOB_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Drop) {
				height = Mathf.Lerp(WEAK_DROP_RETURN_FLIGHT_HEIGHT, BEST_DROP_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_DROP_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_DROP_RETURN_FLIGHT_SPEED;
			} else {
				Debug.LogError("Unknown ball hit type: " + hitType);
			}

			float distance = (targetPos - fromPos).magnitude;
			float speed = Mathf.LerpUnclamped(weakSpeed, bestSpeed, power);
			// Requires an existing ball, because localBall is dereferenced here without a check.
			// The reassignment happens only on this machine, before the shot is broadcast.
			localBall.ChangeAssignment(isForPlayerA);
			speed *= PerLevelBallSpeedFactor();
			ShootBall(fromPos, targetPos, distance / speed, height, hitType, isForPlayerA);
		}

		public void ReturnBallToMe(Vector3 fromPos, Vector3 targetPos, float power, bool isForPlayerA, BallHitType hitType) {
			float weakSpeed = 0f;
			float bestSpeed = 1f;
			float height = 0f;
			// Volley is not handled in this method and falls through to the error branch.
			if (hitType == BallHitType.Regular) {
				height = Mathf.Lerp(WEAK_REGULAR_RETURN_FLIGHT_HEIGHT, BEST_REGULAR_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_REGULAR_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_REGULAR_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Smash) {
				height = Mathf.Lerp(WEAK_REGULAR_RETURN_FLIGHT_HEIGHT, BEST_REGULAR_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_SMASH_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_SMASH_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Lob) {
				height = Mathf.Lerp(WEAK_LOB_RETURN_FLIGHT_HEIGHT, BEST_LOB_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_LOB_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_LOB_RETURN_FLIGHT_SPEED;
			} else if (hitType == BallHitType.Drop) {
				height = Mathf.Lerp(WEAK_DROP_RETURN_FLIGHT_HEIGHT, BEST_DROP_RETURN_FLIGHT_HEIGHT, power);
				weakSpeed = WEAK_DROP_RETURN_FLIGHT_SPEED;
				bestSpeed = BEST_DROP_RETURN_FLIGHT_SPEED;
			} else {
				Debug.LogError("Unknown ball hit type: " + hitType);
			}

			float distance = (targetPos - fromPos).magnitude;
			float speed = Mathf.LerpUnclamped(weakSpeed, bestSpeed, power);
			speed *= PerLevelBallSpeedFactor();
			ShootBall(fromPos, targetPos, distance / speed, height, hitType, isForPlayerA);
		}

		public void DestroyBallOnBothMachines() {
			// The ball is destroyed locally first, then the same RPC runs on the other clients
			// while in a room.
			RpcDestroyBall();
			if (PhotonNetwork.inRoom && photonView) {
				photonView.RPC("RpcDestroyBall", PhotonTargets.Others);
			}
		}

		[PunRPC]
		private void RpcDestroyBall() {
			if (localBall) {
				Destroy(localBall.gameObject);
				// Clearing the reference lets the next launch or placement create a fresh ball.
				localBall = null;
			}
		}

		private void ShootBall(Vector3 fromPos, Vector3 targetPos, float flightDuration, float maxHeight, BallHitType hitType,
			bool isForPlayerA) {
			// Only the local flight gets 0.35 s of extra duration; the RPC sends the unpadded
			// duration to the other clients.
			RpcShootBall(fromPos, targetPos, flightDuration + ANTI_LATENCY_OFFSET, maxHeight, hitType, isForPlayerA);
			if (PhotonNetwork.inRoom && photonView) {
				photonView.RPC("RpcShootBall", PhotonTargets.Others, fromPos, targetPos, flightDuration, maxHeight, hitType, isForPlayerA);
			}
		}

		[PunRPC]
		private void RpcShootBall(Vector3 fromPos, Vector3 targetPos, float flightDuration, float maxHeight, BallHitType hitType,
			bool isForPlayerA) {
			BallVelocity = (targetPos - fromPos).magnitude / flightDuration;
			if (localBall == null) {
				localBall = Instantiate(localBallPrefab);
			}
			if (localBall) {
				localBall.StartMoving(fromPos, targetPos, flightDuration, maxHeight, hitType, isForPlayerA);
			}
		}

		private void Update() {
			// Runs on every client that holds a ball, so more than one may send the destroy RPC.
			// RpcDestroyBall's null check makes the repeat call harmless.
			if (localBall && localBall.GroundHitsNum > 2) {
				DestroyBallOnBothMachines();
			}
		}

		/// <summary>
		/// No per-frame ball data is streamed; the state is synchronised only through the launch
		/// and destroy RPCs.
		/// </summary>
		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
			// So far we don't need to report any additional info about ball, other than its launch.
		}

		public void EnableNonMovingMode(Vector3 worldPosition) {
			if (localBall == null) {
				localBall = Instantiate(localBallPrefab);
			}
			if (localBall) {
				localBall.EnableNonMovingMode(worldPosition);
			}
		}

		public bool IsBallMovingOverTheCourt {
			get { return localBall ? localBall.IsBallMovingOverTheCourt : false; }
		}

		public void DisableNonMovingMode() {
			if (localBall) {
				localBall.DisableNonMovingMode();
			}
		}

		/// <summary>
		/// Only solo mode is scaled. Level 1 gives 0.65, other levels up to 2 give 0.8, and higher
		/// levels give 1. For example, a best regular return on level 1 flies at 17.5 × 0.65 =
		/// 11.375.
		/// </summary>
		private float PerLevelBallSpeedFactor() {
			float result = 1f;
			if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode) {
				if (InOutGameExchangeLayer.SagaMapLevelIndex == 1) {
					result = 0.65f;
				} else if (InOutGameExchangeLayer.SagaMapLevelIndex <= 2) {
					result = 0.8f;
				}
			}
			return result;
		}
	}
}
