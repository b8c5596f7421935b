/*
 * Serializable UnityEvent types carrying a step id, or a step id with two progress integers, for
 * wiring in the inspector.
 */
namespace Selrolor.WelnoNex.Tutorial
{
  using UnityEngine.Events;

  [System.Serializable] public class RGTutorial_StepProgressEvent : UnityEvent<RGTutorial_StepId, int, int>
  {
  }

  [System.Serializable] public class RGTutorial_StepIdEvent : UnityEvent<RGTutorial_StepId>
  {
  }
}
