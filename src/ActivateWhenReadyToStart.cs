/*
 * Turns on a configured list of scene objects when GameEventsHub raises ReadyToStartTheGame while
 * this component is enabled.
 */
namespace Selrolor.WelnoNex
{
  using UnityEngine;

	public class ActivateWhenReadyToStart : MonoBehaviour 
	{
    [SerializeField] private GameObject[] objectsToActivate;

		void OnEnable ()
		{
      GameEventsHub.ReadyToStartTheGame += Activate;
		}

		void OnDisable ()
		{
      GameEventsHub.ReadyToStartTheGame -= Activate;
		}

    private void Activate ()
    {
      for (int i = 0; i < objectsToActivate.Length; i++) 
      {
        // Empty or destroyed array slots test false in Unity and are skipped.
        if (objectsToActivate [i]) 
        {
          objectsToActivate [i].SetActive (true);
        }
      }
    }
	}
}
