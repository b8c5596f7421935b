using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ExitGames.UtilityScripts
{
    /// <summary>
    /// This script simplifies using buttons inside a scrollview.
    /// Place this script on a Button that's a child of a ScrollRect and it will disable scrolling while the button is active.
    /// </summary>
    public class ButtonInsideScrollList : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
        ScrollRect scrollRect;

        void Start() {
            // Searches this object and its ancestors. If none has a ScrollRect, both handlers do
            // nothing.
            this.scrollRect = this.GetComponentInParent<ScrollRect>();
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            if(this.scrollRect != null) {
                // Clears any current velocity so scrolling does not resume with old momentum once
                // re-enabled.
                this.scrollRect.StopMovement();
                this.scrollRect.enabled = false;
            }
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
            // Re-enables the ScrollRect only if it is currently disabled.
            if(this.scrollRect != null && !this.scrollRect.enabled) {
                this.scrollRect.enabled = true;
            }
        }
    }
}
