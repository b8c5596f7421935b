/*
 * Lets listeners follow the tutorial: each event carries its step, and progress adds two integers.
 */
namespace Selrolor.WelnoNex.Tutorial
{
    using System;

    public interface RGTutorial_IEventSender
    {
        event Action<RGTutorial_StepId> OnTutorialStepBegin;
        event Action<RGTutorial_StepId> OnTutorialStepEnd;
        event Action<RGTutorial_StepId, int, int> OnTutorialStepProgress;
    }
}
