/*
 * Serves balls for local play: after the ready-to-start event, it serves every six seconds toward
 * a random point in the court's regular return target area. It disables itself when a multiplayer
 * room is joined.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
	public class LocalServingMachine : MonoBehaviour
	{
		private const float SERVE_INTERVAL = 6f;

		private NetworkedBallManager ballManager;

		private CourtZones courtZones;

		private bool isRunning;

		/// <summary>
		/// Starting at the interval makes the first serve fire on the first Update after serving
		/// begins.
		/// </summary>
		private float timer = SERVE_INTERVAL;

		private void Awake()
		{
			courtZones = new CourtZones(false);
		}

		private void OnEnable()
		{
			GameEventsHub.JoinedMultiplayerRoom += Deactivate;
			GameEventsHub.ReadyToStartTheGame += StartServing;
		}

		private void OnDisable()
		{
			GameEventsHub.JoinedMultiplayerRoom -= Deactivate;
			GameEventsHub.ReadyToStartTheGame -= StartServing;
		}

		private void Start()
		{
			if (ballManager == null)
			{
				ballManager = FindObjectOfType<NetworkedBallManager>();
			}
		}

		private void Update()
		{
			if (isRunning)
			{
				timer += Time.deltaTime;
				if (timer >= SERVE_INTERVAL)
				{
					Serve();
					// Resetting to zero rather than subtracting the interval drops any overshoot
					// from the frame.
					timer = 0f;
				}
			}
		}

		private void Serve()
		{
			if ((bool)ballManager && courtZones != null)
			{
				float sideFraction = Random.Range(0f, 1f); // left-right
				float depthFraction = Random.Range(0f, 1f); // front-back
				Vector3 target = Vector3.zero;
				// Each axis is interpolated on its own, e.g. fraction 0.25 between -2 and 2 gives
				// -1.
				target.x = Mathf.Lerp(courtZones.RegularReturnTargetMin.x, courtZones.RegularReturnTargetMax.x, sideFraction);
				target.z = Mathf.Lerp(courtZones.RegularReturnTargetMin.z, courtZones.RegularReturnTargetMax.z, depthFraction);
				// The same depth fraction that picked the target's z is also passed to the ball
				// manager.
				ballManager.ServeBallToMe(base.transform.position, target, depthFraction, true);
			}
		}

		private void Deactivate()
		{
			base.gameObject.SetActive(false);
		}

		private void StartServing()
		{
			isRunning = true;
		}
	}
}
