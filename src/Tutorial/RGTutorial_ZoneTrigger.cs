namespace Selrolor.WelnoNex.Tutorial
{
  using UnityEngine;

  /// <summary>
  /// A tutorial zone on the court, named as the flow controller counts it: a ball that comes down
  /// inside its area reports the zone.
  /// </summary>
  [AddComponentMenu ("RGTutorial/Zone Trigger")]
  public class RGTutorial_ZoneTrigger : MonoBehaviour
  {
    /// <summary>
    /// The area on the ground: x and width along world x, y and height along world z.
    /// </summary>
    [SerializeField] private Rect area;
    private NetworkedBallManager ballManager;

    private void Awake ()
    {
      ballManager = FindObjectOfType<NetworkedBallManager> ();
    }

    private void OnEnable ()
    {
      GameEventsHub.BallGroundHit += OnBallGroundHit;
    }

    private void OnDisable ()
    {
      GameEventsHub.BallGroundHit -= OnBallGroundHit;
    }

    /// <summary>
    /// Raised as a flight ends, before the ball counts that contact: only its first landing after
    /// a hit counts, not the bounces after it.
    /// </summary>
    private void OnBallGroundHit ()
    {
      Vector3 point = ballManager.BallTargetHorPos;
      if (ballManager.BallGroundHitsNum == 0 && area.Contains (new Vector2 (point.x, point.z))) {
        RGTutorial_StaticTriggersHub.InvokeOnZoneHitByBall (name);
        GameEventsHub.BallHitTutorialZone (point);
      }
    }
  }
}
