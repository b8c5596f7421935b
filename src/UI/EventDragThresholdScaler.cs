/*
 * Scales the event system's drag threshold of 13 pixels by the canvas scale factor and truncates
 * the result, so a factor of 1.5 gives 19.
 */
using UnityEngine;
using UnityEngine.EventSystems;
 
namespace Selrolor.WelnoNex.UI
{
	public class EventDragThresholdScaler : MonoBehaviour
	{
	    private const int THRESHOLD  = 13;
		public Canvas canvas;
	    void Start()
	    {
	        GetComponent<EventSystem>().pixelDragThreshold = (int) (THRESHOLD *  canvas.scaleFactor);
	    }
	}
}
