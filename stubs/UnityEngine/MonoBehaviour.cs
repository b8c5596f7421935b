// Stand-in for the Unity engine MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool enableSent;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if (go == null || !go.activeInHierarchy || destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            HeadlessEngine.coroutines.Add(c);
            c.Advance();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, this))
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in HeadlessEngine.coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, this) && c.root == routine)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            HeadlessEngine.StopCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            HeadlessEngine.invokes.Add(new HeadlessEngine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, rate = -1f });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // Any repeat rate below 0.0001, zero or negative included, is raised to 0.0001 here,
            // whereas Unity throws an exception for repeat rates that small.
            HeadlessEngine.invokes.Add(new HeadlessEngine.InvokeEntry { owner = this, method = methodName, due = Time.time + time, rate = Mathf.Max(repeatRate, 0.0001f) });
        }

        public void CancelInvoke()
        {
            HeadlessEngine.invokes.RemoveAll(e => ReferenceEquals(e.owner, this));
        }

        public void CancelInvoke(string methodName)
        {
            HeadlessEngine.invokes.RemoveAll(e => ReferenceEquals(e.owner, this) && e.method == methodName);
        }

        public bool IsInvoking()
        {
            return HeadlessEngine.invokes.Exists(e => ReferenceEquals(e.owner, this));
        }

        public bool IsInvoking(string methodName)
        {
            return HeadlessEngine.invokes.Exists(e => ReferenceEquals(e.owner, this) && e.method == methodName);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        float resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            if (!done)
            {
                done = true;
                HeadlessEngine.coroutines.Remove(this);
            }
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done)
            {
                return false;
            }
            switch (wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return !endOfFrame && Time.frameCount > waitFrame && Time.time >= resumeAt;
                case Coroutine c:
                    return c.done;
                case AsyncOperation op:
                    return op.isDone;
                default:
                    return !endOfFrame && Time.frameCount > waitFrame;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Finish();
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Finish();
                        return;
                    }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (cur is Coroutine c && c.done)
                {
                    continue;
                }
                wait = cur;
                waitFrame = Time.frameCount;
                if (cur is WaitForSeconds w)
                {
                    resumeAt = Time.time + w.seconds;
                }
                return;
            }
        }

        void Finish()
        {
            Stop();
            foreach (Coroutine c in HeadlessEngine.coroutines.ToArray())
            {
                if (c.wait == this && !c.done)
                {
                    c.Advance();
                }
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f)
                {
                    until = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup < until)
                {
                    return true;
                }
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool finished;

        public bool isDone
        {
            get { return finished; }
        }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        internal void Complete()
        {
            finished = true;
            progress = 1f;
        }
    }
}
