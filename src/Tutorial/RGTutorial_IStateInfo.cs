/*
 * Read-only view of the tutorial's current state for code that polls it.
 */
namespace Selrolor.WelnoNex.Tutorial
{
    public interface RGTutorial_IStateInfo
    {
        bool IsTutorialActive { get; }
        RGTutorial_StepId CurrentStep { get; }
        float CurrentStateTimer { get; }
    }
}
