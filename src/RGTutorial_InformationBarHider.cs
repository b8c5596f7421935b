/*
 * At start, hides the bottom information bar in every game mode except Matchmaking and SoloMode,
 * provided the bar controller reference is assigned.
 */
namespace Selrolor.WelnoNex
{
  using UnityEngine;
  using Selrolor.WelnoNex.UI;

  public class RGTutorial_InformationBarHider : MonoBehaviour
  {
    [SerializeField] private InformationBarsController informationBars;

    private void Start ()
    {
      if (InOutGameExchangeLayer.GameMode != InGameMode.Matchmaking && InOutGameExchangeLayer.GameMode != InGameMode.SoloMode) {
        if (informationBars) {
          informationBars.HideBottomBar (true);
        }
      }
    }
  }
}
