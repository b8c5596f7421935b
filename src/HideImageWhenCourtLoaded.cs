/*
 * Fades the assigned image to full transparency over one second when the court-loaded event is
 * raised. It does nothing if no image is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Selrolor.WelnoNex
{
    public class HideImageWhenCourtLoaded : MonoBehaviour
    {
        [SerializeField]
        Image image;

        void OnEnable()
        {
            // Removed again in OnDisable, so a disabled object does not react to the event.
            GameEventsHub.OnCourtLoaded += Hide;
        }

        void OnDisable()
        {
            GameEventsHub.OnCourtLoaded -= Hide;
        }

        void Hide()
        {
            if (image)
            {
                image.DOFade(0, 1.0f);
            }
        }
    }
}
