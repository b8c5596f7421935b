using System;
using DG.Tweening;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    /// <summary>
    /// Covers the screen by fading its group in, runs the callback while covered, then fades out again.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public class CloseTransition : MonoBehaviour
    {
        [SerializeField] private float duration = 0.3f;

        private CanvasGroup canvasGroup;

        void Awake()
        {
            canvasGroup = GetComponent<CanvasGroup>();
            canvasGroup.alpha = 0;
        }

        public void DoTransition(Action callback)
        {
            gameObject.SetActive(true);
            canvasGroup.DOKill();
            canvasGroup.DOFade(1f, duration).OnComplete(() =>
            {
                if (callback != null)
                {
                    callback();
                }
                canvasGroup.DOFade(0f, duration);
            });
        }
    }
}
