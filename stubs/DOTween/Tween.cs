// Stand-in for DOTween (tweening library): tweens, sequences, eases and loops stepped on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only six eases exist in this stub, unlike DOTween, whose Ease enum has many more, such as
    /// InQuad, InOutQuad, OutBounce or OutElastic, so calls that use those do not compile against
    /// it.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutSine,
        InOutSine,
        OutQuad,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    /// <summary>
    /// Only two rotate modes exist here, unlike DOTween, which also has WorldAxisAdd and
    /// LocalAxisAdd.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal float delay;
        internal float delayElapsed;
        internal Ease ease;
        internal bool autoKill = true;
        internal bool isRelative;
        internal bool ignoreTimeScale;
        internal bool playing = true;
        internal bool started;
        internal bool killed;
        internal float position;
        internal Sequence parent;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal float Span
        {
            get { return delay + (loops < 0 ? duration : duration * loops); }
        }

        internal bool IsComplete
        {
            get { return position >= FullDuration; }
        }

        internal abstract void Startup();

        internal abstract void Apply(float easedT, int loop);

        internal virtual bool TargetLost()
        {
            return false;
        }

        internal void Step(float dt)
        {
            if (killed || !playing)
            {
                return;
            }
            if (TargetLost())
            {
                Kill();
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
            }
            Advance(position + dt);
        }

        // Moves to a position (seconds, delay excluded) and fires start and complete callbacks.
        internal void Advance(float pos)
        {
            bool firstStart = !started;
            if (firstStart)
            {
                started = true;
                Startup();
            }
            float full = FullDuration;
            bool wasComplete = position >= full;
            pos = Mathf.Clamp(pos, 0f, full);
            position = pos;
            int loop = 0;
            float t = 1f;
            if (duration > 0f)
            {
                loop = (int)(pos / duration);
                if (loops > 0 && loop >= loops)
                {
                    loop = loops - 1;
                }
                t = Mathf.Clamp01((pos - loop * duration) / duration);
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            Apply(Eases.Evaluate(ease, t), loop);
            bool nowComplete = position >= full;
            if (nowComplete)
            {
                playing = parent != null;
            }
            if (firstStart && onStart != null)
            {
                onStart();
            }
            if (nowComplete && !wasComplete)
            {
                if (onComplete != null)
                {
                    onComplete();
                }
                if (autoKill && parent == null && IsComplete)
                {
                    Kill();
                }
            }
        }

        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            if (complete)
            {
                Complete();
            }
            killed = true;
            playing = false;
            DOTween.active.Remove(this);
            OnKilled();
        }

        internal virtual void OnKilled()
        {
        }

        public void Complete()
        {
            if (killed)
            {
                return;
            }
            delayElapsed = delay;
            Advance(loops < 0 ? duration : FullDuration);
        }

        public bool IsPlaying()
        {
            return !killed && playing && !IsComplete;
        }

        /// <summary>
        /// This stub takes no arguments and always replays the delay, unlike DOTween, whose Restart
        /// has an includeDelay flag and can change the delay.
        /// </summary>
        public void Restart()
        {
            if (killed)
            {
                return;
            }
            if (started)
            {
                Rewind();
            }
            position = 0f;
            delayElapsed = 0f;
            playing = true;
        }

        internal virtual void Rewind()
        {
            Apply(Eases.Evaluate(ease, 0f), 0);
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<float[]> getter;
        private readonly Action<float[]> setter;
        private readonly UnityEngine.Object target;
        private float[] startValue;
        private float[] endValue;
        private float[] change;
        private bool fromSet;
        internal Action<float[], float[]> adjust;

        internal Tweener(UnityEngine.Object target, Func<float[]> getter, Action<float[]> setter, float[] endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            ease = Ease.OutQuad;
            DOTween.Add(this);
        }

        internal object Target
        {
            get { return target; }
        }

        internal override bool TargetLost()
        {
            return target == null;
        }

        internal void MakeFrom()
        {
            float[] current = getter();
            startValue = (float[])endValue.Clone();
            if (isRelative)
            {
                for (int i = 0; i < current.Length; i++)
                {
                    startValue[i] += current[i];
                }
            }
            endValue = current;
            fromSet = true;
            isRelative = false;
            SetChange();
            setter(startValue);
        }

        internal override void Startup()
        {
            if (fromSet)
            {
                return;
            }
            startValue = getter();
            if (isRelative)
            {
                for (int i = 0; i < endValue.Length; i++)
                {
                    endValue[i] += startValue[i];
                }
            }
            if (adjust != null)
            {
                adjust(startValue, endValue);
            }
            SetChange();
        }

        private void SetChange()
        {
            change = new float[endValue.Length];
            for (int i = 0; i < change.Length; i++)
            {
                change[i] = endValue[i] - startValue[i];
            }
        }

        internal override void Apply(float easedT, int loop)
        {
            if (target == null)
            {
                return;
            }
            int increments = loopType == LoopType.Incremental ? loop : 0;
            float[] value = new float[change.Length];
            for (int i = 0; i < value.Length; i++)
            {
                value[i] = startValue[i] + change[i] * (easedT + increments);
            }
            setter(value);
        }
    }

    public class Sequence : Tween
    {
        private struct Entry
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private float lastStart;
        private float current = -1f;
        private int lastLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
            DOTween.Add(this);
        }

        private Sequence Add(float at, Tween tween, TweenCallback callback)
        {
            if (tween != null)
            {
                DOTween.active.Remove(tween);
                tween.parent = this;
                tween.playing = true;
                duration = Mathf.Max(duration, at + tween.Span);
            }
            else
            {
                duration = Mathf.Max(duration, at);
            }
            entries.Add(new Entry { at = at, tween = tween, callback = callback });
            lastStart = at;
            return this;
        }

        public Sequence Append(Tween t)
        {
            return Add(duration, t, null);
        }

        public Sequence Join(Tween t)
        {
            return Add(lastStart, t, null);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            return Add(atPosition, t, null);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Add(duration, null, callback);
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float easedT, int loop)
        {
            if (loop != lastLoop && loopType != LoopType.Yoyo)
            {
                Seek(duration);
                Seek(0f);
                current = -1f;
            }
            lastLoop = loop;
            Seek(easedT * duration);
        }

        internal override void Rewind()
        {
            Seek(0f);
            current = -1f;
            lastLoop = 0;
        }

        private void Seek(float time)
        {
            if (time >= current)
            {
                for (int i = 0; i < entries.Count; i++)
                {
                    Entry e = entries[i];
                    if (e.callback != null)
                    {
                        if (e.at > current && e.at <= time || e.at == 0f && current < 0f)
                        {
                            e.callback();
                        }
                    }
                    else if (!e.tween.killed && time >= e.at && !(e.tween.started && e.tween.IsComplete && time - e.at >= e.tween.Span))
                    {
                        // A child that the time has passed ends exactly, whatever the rounding of at + span.
                        SeekChild(e.tween, time >= e.at + e.tween.Span ? e.tween.Span : time - e.at);
                    }
                }
            }
            else
            {
                for (int i = entries.Count - 1; i >= 0; i--)
                {
                    Entry e = entries[i];
                    if (e.tween != null && !e.tween.killed && e.tween.started)
                    {
                        SeekChild(e.tween, Mathf.Max(0f, time - e.at));
                    }
                }
            }
            current = time;
        }

        private static void SeekChild(Tween t, float local)
        {
            t.delayElapsed = t.delay;
            float pos = Mathf.Max(0f, local - t.delay);
            if (t.loops < 0)
            {
                pos = Mathf.Min(pos, t.duration);
            }
            t.Advance(pos);
        }

        internal override void OnKilled()
        {
            foreach (Entry e in entries)
            {
                if (e.tween != null)
                {
                    e.tween.Kill();
                }
            }
        }
    }

    internal static class Eases
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.OutSine:
                    return Mathf.Sin(t * Mathf.PI / 2f);
                case Ease.InOutSine:
                    return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                case Ease.OutQuad:
                    return 1f - (1f - t) * (1f - t);
                case Ease.OutBack:
                    float u = t - 1f;
                    return 1f + 2.70158f * u * u * u + 1.70158f * u * u;
                default:
                    return t;
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        private static Runner runner;

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                if (!(runner is null))
                {
                    active.Clear();
                }
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            active.Add(t);
        }

        internal static void Step(float dt, float unscaledDt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.parent == null)
                {
                    t.Step(t.ignoreTimeScale ? unscaledDt : dt);
                }
            }
        }

        internal static void KillTarget(object target, bool complete)
        {
            foreach (Tween t in active.ToArray())
            {
                Tweener tw = t as Tweener;
                if (tw != null && ReferenceEquals(tw.Target, target))
                {
                    tw.Kill(complete);
                }
            }
        }

        private sealed class Runner : MonoBehaviour
        {
            private void Update()
            {
                Step(Time.deltaTime, Time.unscaledDeltaTime);
            }
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence s = DOTween.Sequence();
            s.ignoreTimeScale = ignoreTimeScale;
            return s.AppendInterval(delay).OnComplete(callback);
        }
    }
}
