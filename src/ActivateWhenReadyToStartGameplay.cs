/*
 * While enabled, listens for ReadyToStartTheGame and then activates every non-null object in its
 * serialized array.
 */
namespace Selrolor.WelnoNex
{
  using UnityEngine;

	public class ActivateWhenReadyToStartGameplay : MonoBehaviour 
	{
    [SerializeField] private GameObject[] objectsToActivate;

		void OnEnable ()
		{
      GameEventsHub.ReadyToStartTheGame += Activate;
		}

		void OnDisable ()
		{
      // Unsubscribing on disable keeps the static event from calling into a disabled or destroyed
      // component.
      GameEventsHub.ReadyToStartTheGame -= Activate;
		}

    private void Activate ()
    {
      for (int i = 0; i < objectsToActivate.Length; i++) 
      {
        if (objectsToActivate [i]) 
        {
          objectsToActivate [i].SetActive (true);
        }
      }
    }
	}
}
