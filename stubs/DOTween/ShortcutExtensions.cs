// Stand-in for DOTween (tweening library): the shortcut and settings extension methods the game calls.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.isRelative = true;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
        {
            t.autoKill = autoKill;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            t.playing = !t.killed;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.playing = false;
            return t;
        }

        public static Tweener From(this Tweener t)
        {
            t.MakeFrom();
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        private static float[] V(Vector3 v)
        {
            return new[] { v.x, v.y, v.z };
        }

        private static Vector3 V3(float[] a)
        {
            return new Vector3(a[0], a[1], a[2]);
        }

        private static float[] C(Color c)
        {
            return new[] { c.r, c.g, c.b, c.a };
        }

        private static Color C4(float[] a)
        {
            return new Color(a[0], a[1], a[2], a[3]);
        }

        private static Tweener Make(Object target, System.Func<float[]> get, System.Action<float[]> set, float[] end, float duration)
        {
            return new Tweener(target, get, set, end, duration);
        }

        /// <summary>
        /// The snapping argument is ignored in this stub, so values are never rounded to integers,
        /// unlike DOTween, which snaps every value to an integer when it is true; this holds for
        /// each shortcut here that takes snapping.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(t, () => V(t.position), v => t.position = V3(v), V(endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(t, () => V(t.localPosition), v => t.localPosition = V3(v), V(endValue), duration);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Make(t, () => new[] { t.localPosition.x }, v => t.localPosition = new Vector3(v[0], t.localPosition.y, t.localPosition.z), new[] { endValue }, duration);
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Make(t, () => new[] { t.localPosition.y }, v => t.localPosition = new Vector3(t.localPosition.x, v[0], t.localPosition.z), new[] { endValue }, duration);
        }

        /// <summary>
        /// This stub returns a single Tweener that moves toward the end point and adds the hop
        /// height, unlike DOTween, whose DOLocalJump returns a Sequence.
        /// </summary>
        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 origin = Vector3.zero;
            return Make(t, () =>
            {
                origin = t.localPosition;
                return new[] { 0f };
            }, v =>
            {
                float hop = jumpPower * Mathf.Abs(Mathf.Sin(v[0] * Mathf.PI * numJumps));
                t.localPosition = origin + (endValue - origin) * v[0] + Vector3.up * hop;
            }, new[] { 1f }, duration);
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Make(t, () => V(t.localScale), v => t.localScale = V3(v), V(endValue), duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return Make(t, () => new[] { t.localScale.x }, v => t.localScale = new Vector3(v[0], t.localScale.y, t.localScale.z), new[] { endValue }, duration);
        }

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return Make(t, () => new[] { t.localScale.y }, v => t.localScale = new Vector3(t.localScale.x, v[0], t.localScale.z), new[] { endValue }, duration);
        }

        /// <summary>
        /// The elasticity argument is ignored here, so scale only swings along a sine that fades
        /// linearly to the start size, unlike DOTween, where elasticity sets how far the bounce
        /// goes back past the starting size.
        /// </summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 origin = Vector3.zero;
            Tweener tw = Make(t, () =>
            {
                origin = t.localScale;
                return new[] { 0f };
            }, v => t.localScale = origin + punch * (Mathf.Sin(v[0] * Mathf.PI * vibrato) * (1f - v[0])), new[] { 1f }, duration);
            return tw.SetEase(Ease.Linear);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tw = Make(t, () => V(t.localEulerAngles), v => t.localEulerAngles = V3(v), V(endValue), duration);
            return Shortest(tw, mode);
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener tw = Make(t, () => V(t.eulerAngles), v => t.eulerAngles = V3(v), V(endValue), duration);
            return Shortest(tw, mode);
        }

        private static Tweener Shortest(Tweener tw, RotateMode mode)
        {
            if (mode == RotateMode.Fast)
            {
                tw.adjust = (start, end) =>
                {
                    if (tw.isRelative)
                    {
                        return;
                    }
                    for (int i = 0; i < 3; i++)
                    {
                        float d = Mathf.Repeat(end[i] - start[i] + 180f, 360f) - 180f;
                        end[i] = start[i] + d;
                    }
                };
            }
            return tw;
        }

        public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration)
        {
            return Make(t, () =>
            {
                Quaternion q = t.rotation;
                float sign = q.x * endValue.x + q.y * endValue.y + q.z * endValue.z + q.w * endValue.w < 0f ? -1f : 1f;
                return new[] { q.x * sign, q.y * sign, q.z * sign, q.w * sign };
            }, v =>
            {
                float n = Mathf.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2] + v[3] * v[3]);
                t.rotation = n > 0f ? new Quaternion(v[0] / n, v[1] / n, v[2] / n, v[3] / n) : endValue;
            }, new[] { endValue.x, endValue.y, endValue.z, endValue.w }, duration);
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
        {
            return Make(t, () => new[] { t.anchoredPosition.x, t.anchoredPosition.y }, v => t.anchoredPosition = new Vector2(v[0], v[1]), new[] { endValue.x, endValue.y }, duration);
        }

        public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
        {
            return Make(t, () => new[] { t.anchoredPosition.y }, v => t.anchoredPosition = new Vector2(t.anchoredPosition.x, v[0]), new[] { endValue }, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.alpha }, v => target.alpha = v[0], new[] { endValue }, duration);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.color.a }, v =>
            {
                Color c = target.color;
                c.a = v[0];
                target.color = c;
            }, new[] { endValue }, duration);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Make(target, () => C(target.color), v => target.color = C4(v), C(endValue), duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Make(target, () => new[] { target.color.a }, v =>
            {
                Color c = target.color;
                c.a = v[0];
                target.color = c;
            }, new[] { endValue }, duration);
        }

        /// <summary>
        /// This stub returns nothing, unlike DOTween, whose DOKill returns the number of tweens it
        /// killed.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTween.KillTarget(target, complete);
        }
    }
}
