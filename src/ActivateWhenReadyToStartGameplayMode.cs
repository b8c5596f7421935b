/*
 * Activates a serialized list of objects on ReadyToStartTheGame, but subscribes only if
 * InOutGameExchangeLayer.GameMode equals the configured mode when the component is enabled.
 */
namespace Selrolor.WelnoNex
{
  using UnityEngine;

  public class ActivateWhenReadyToStartGameplayMode : MonoBehaviour
  {
    [SerializeField] private GameObject[] objectsToActivate;

    // this object will be activated only when this mode is on
    [SerializeField] private InGameMode mode;

    void OnEnable()
    {
      if (InOutGameExchangeLayer.GameMode == mode)
        GameEventsHub.ReadyToStartTheGame += Activate;
    }

    void OnDisable()
    {
      // Uses the same mode test as OnEnable, so the handler is removed under the condition it was
      // added.
      if (InOutGameExchangeLayer.GameMode == mode)
        GameEventsHub.ReadyToStartTheGame -= Activate;
    }

    private void Activate()
    {
      for (int i = 0; i < objectsToActivate.Length; i++)
      {
        if (objectsToActivate[i])
        {
          objectsToActivate[i].SetActive(true);
        }
      }
    }
  }
}
