/*
 * Coordinates the match intro: hides the intro camera at start, announces readiness through
 * GameEventsHub, starts the camera on ShowIntroRequest and skips it on any key press. Every camera
 * call is guarded, so the component also works without an assigned camera.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class MatchIntro : MonoBehaviour
    {
        [SerializeField] private MatchIntroCamera matchIntroCamera;
    	
    	private void Start ()
        {
            if (matchIntroCamera)
            {
                matchIntroCamera.gameObject.SetActive(false);
            }
            
            // Unity runs OnEnable before Start, so the ShowIntroRequest subscription is in place
            // when readiness is announced.
            GameEventsHub.IntroIsReadyToBeShown();
    	}

        private void Update()
        {
    	    if (Input.anyKeyDown && matchIntroCamera)
    	    {
    	        // Presses while no sequence is playing are ignored inside SkipMatchIntro.
    	        matchIntroCamera.SkipMatchIntro();
    	    }
        }

        private void OnEnable()
        {
            GameEventsHub.ShowIntroRequest += StartMatchIntro;
        }

        private void OnDisable()
        {
            GameEventsHub.ShowIntroRequest -= StartMatchIntro;
        }

        private void StartMatchIntro()
        {
            if (matchIntroCamera)
            {
                matchIntroCamera.StartMatchIntro();
            }
        }
    }
}
