/*
 * Fires OnMatching once at Start if the match's surface type equals the serialized surfaceType.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.WelnoNex
{
    public class OnStadiumSurface : MonoBehaviour
    {
    	[SerializeField] private CourtSurfaceType surfaceType;	

        public UnityEvent OnMatching;

        private void Start()
        {
    		if (InOutGameExchangeLayer.SurfaceType == surfaceType)
    			OnMatching.Invoke();
        }
    }
}
