/*
 * Lets gameplay code raise tutorial triggers through static methods that forward to the most
 * recently awakened hub instance, which implements RGTutorial_ITriggersHub so a flow controller
 * can subscribe to its events. Each static Invoke method does nothing when no hub has awakened.
 * Update also turns the release of any key or mouse button into a screen tap.
 */
namespace Selrolor.WelnoNex.Tutorial
{
  using System;
  using UnityEngine;

  [AddComponentMenu ("RGTutorial/Static Trigger Hub")]
  public class RGTutorial_StaticTriggersHub : MonoBehaviour, RGTutorial_ITriggersHub
  {
    /// <summary>
    /// Set in Awake and never cleared here, so it refers to the last hub to wake.
    /// </summary>
    private static RGTutorial_StaticTriggersHub inst = null;
    // Tracks key presses
    private bool anyKeyPressedPrevFrame;

    /// <summary>
    /// Empty default handlers let these events be raised with no subscribers and no null check.
    /// </summary>
    public event Action OnToggleGameplayState = () => { };

    public event Action OnTutorialSessionStarted = () => { };

    public event Action<float> OnPlayerReturnsBall = (a) => { };

    public event Action OnScreenTap = () => { };

    public event Action<string> OnZoneHitByBall = (a) => { };

    public event Action OnPlayerReachedBall = () => { };

    public event Action<float> OnPlayerAimChanged = (a) => { };

    public static void InvokeOnToggleGameplayState ()
    {
      if (inst != null) {
        inst.OnToggleGameplayState ();
      }
    }

    public static void InvokeOnPlayerReturnsBall (float powerbarValue)
    {
      if (inst != null) {
        inst.OnPlayerReturnsBall (powerbarValue);
      }
    }

    public static void InvokeOnScreenTap ()
    {
      if (inst != null) {
        inst.OnScreenTap ();
      }
    }

    public static void InvokeOnTutorialSessionStarted ()
    {
      if (inst != null) {
        inst.OnTutorialSessionStarted ();
      }
    }

    public static void InvokeOnZoneHitByBall (string zoneId)
    {
      if (inst != null) {
        inst.OnZoneHitByBall (zoneId);
      }
    }

    public static void InvokeOnPlayerReachedBall ()
    {
      if (inst != null) {
        inst.OnPlayerReachedBall ();
      }
    }

    public static void InvokeOnPlayerAimChanged (float aim)
    {
      if (inst != null) {
        inst.OnPlayerAimChanged (aim);
      }
    }

    private void Awake ()
    {
      inst = this;
    }

    private void Update ()
    {
      bool anyKeyJustPressed = false;

      // Detects a release: something was held last frame and nothing is held now, so holding a key
      // over many frames yields a single tap when it is let go.
      if (anyKeyPressedPrevFrame && (Input.anyKey == false)) {
        anyKeyJustPressed = true;
      }

      if (anyKeyJustPressed) {
        InvokeOnScreenTap ();
      }

      // Stored after the check so the next frame compares against this frame's state.
      anyKeyPressedPrevFrame = Input.anyKey;
    }
  }
}
