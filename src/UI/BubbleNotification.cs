/*
 * Makes a UI bubble bob back and forth forever by the serialized movement offset, with a scale-in
 * the first time it is enabled. Disabling pauses the loop and re-enabling resumes it.
 */
using System.CodeDom.Compiler;
using DG.Tweening;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class BubbleNotification : MonoBehaviour
    {
        [SerializeField] private Vector2 movement;
        
        private Tweener tweener;

        void OnEnable()
        {
            if (tweener == null)
            {
                // The tween is built once and cached. SetRelative makes movement an offset from
                // the current anchor, and Yoyo with -1 loops keeps it going back and forth.
                tweener = GetComponent<RectTransform>().DOAnchorPos(movement, 0.75f).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
                transform.DOScaleY(0, 0.25f).From().SetEase(Ease.OutSine);
            }
            else
            {
                tweener.Play();
            }
        }

        void OnDisable()
        {
            tweener.Pause();
        }
    }
}
