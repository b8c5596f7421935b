/*
 * Pulses the object endlessly with a DOTween sequence. It scales up to 1.2 on x and y, then back
 * to 1, taking 0.25 s for each half, rests one second, and starts after a one-second delay.
 */
using UnityEngine;
using DG.Tweening;

namespace Selrolor.WelnoNex.UI
{
    public class PulsingCircleNotification : MonoBehaviour
    {
        private void Start()
        {
            Sequence s = DOTween.Sequence();
            s.SetDelay(1f);
            s.Append(transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.25f).SetEase(Ease.OutSine));
            s.Append(transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.InSine));
            s.AppendInterval(1f);
            s.SetLoops(-1);
        }
    }
}
