// Stand-in for Unity's coroutines and yield instructions: a stack of nested IEnumerators that the
// frame loop resumes when the yielded instruction is satisfied.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitingOn;
        private float resumeAt;
        private int resumeFrame;
        internal bool finished;

        internal IEnumerator Routine { get; }

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            Routine = routine;
            stack.Push(routine);
        }

        internal bool WaitsForEndOfFrame => waitingOn is WaitForEndOfFrame;

        internal bool WaitsOnOutside => waitingOn is CustomYieldInstruction || waitingOn is AsyncOperation;

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (finished) return false;
            switch (waitingOn)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds w:
                    return !endOfFrame && Time.time >= resumeAt;
                case WaitForSecondsRealtime w:
                    return !endOfFrame && Time.realtimeSinceStartup >= resumeAt;
                case CustomYieldInstruction c:
                    return !endOfFrame && !c.keepWaiting;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                case Coroutine inner:
                    return !endOfFrame && inner.finished;
                default:
                    return !endOfFrame && Time.frameCount > resumeFrame;
            }
        }

        internal void Step()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                waitingOn = current;
                resumeFrame = Time.frameCount;
                if (current is WaitForSeconds ws) resumeAt = Time.time + ws.seconds;
                if (current is WaitForSecondsRealtime wr) resumeAt = Time.realtimeSinceStartup + wr.waitTime;
                return;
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

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        /// <summary>
        /// This stub always reports false, so the wait is timed by Coroutine.Ready from waitTime.
        /// Unity's WaitForSecondsRealtime stays true until the real time has passed.
        /// </summary>
        public override bool keepWaiting => false;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// This stub sets the value from inside, and it has only this member. Unity's
        /// AsyncOperation gives a read-only isDone and also offers progress and a completed event.
        /// </summary>
        public virtual bool isDone { get; internal set; }
    }
}
