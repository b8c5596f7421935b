/*
 * Gameplay signals the tutorial waits on, such as taps, ball returns, zone hits and aim changes,
 * gathered behind one set of events.
 */
namespace Selrolor.WelnoNex.Tutorial
{
    using System;

    public interface RGTutorial_ITriggersHub
    {
        event Action OnToggleGameplayState;
        event Action OnTutorialSessionStarted;
        event Action<float> OnPlayerReturnsBall;
        event Action OnScreenTap;
        event Action<string> OnZoneHitByBall;
        event Action OnPlayerReachedBall;
        event Action<float> OnPlayerAimChanged;
    }
}
