// Part of the Unity engine stand-in: steps the running coroutines on the host's frames, handling what
// they yield (null, WaitForSeconds, WaitForEndOfFrame, nested routines, coroutines, async operations).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal static class Coroutines
    {
        private static readonly object NextFrame = new object();

        internal static readonly List<Coroutine> Running = new List<Coroutine>();

        internal static void Start(Coroutine coroutine)
        {
            Running.Add(coroutine);
            Advance(coroutine);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var coroutine in Running.Where(c => c.Owner == owner).ToList())
            {
                coroutine.Stop();
            }
        }

        /// <summary>Resumes every coroutine whose wait is over (all but the end-of-frame ones).</summary>
        internal static void RunFrame()
        {
            foreach (var coroutine in Running.ToList())
            {
                if (coroutine.Done || coroutine.Waiting is WaitForEndOfFrame)
                {
                    continue;
                }
                if (!coroutine.Owner)
                {
                    coroutine.Stop();
                    continue;
                }
                if (IsWaitOver(coroutine))
                {
                    Advance(coroutine);
                }
            }
        }

        /// <summary>Resumes the coroutines waiting on the operation or coroutine as it completes, as the engine
        /// does: a coroutine waiting on a scene load goes on before the loaded scripts' Start.</summary>
        internal static void ResumeWaitingOn(YieldInstruction operation)
        {
            foreach (var coroutine in Running.Where(c => c.Waiting == operation).ToList())
            {
                if (!coroutine.Done && coroutine.Owner)
                {
                    Advance(coroutine);
                }
            }
        }

        internal static void RunEndOfFrame()
        {
            foreach (var coroutine in Running.Where(c => c.Waiting is WaitForEndOfFrame).ToList())
            {
                if (!coroutine.Done && coroutine.Owner)
                {
                    Advance(coroutine);
                }
            }
        }

        private static bool IsWaitOver(Coroutine coroutine)
        {
            if (Time.frameCount <= coroutine.WaitingSinceFrame)
            {
                return false;
            }
            switch (coroutine.Waiting)
            {
                case WaitForSeconds _:
                    return Time.time >= coroutine.WaitUntilTime;
                case Coroutine _:
                    // Goes on only as that one ends (ResumeWaitingOn); a stopped one never ends.
                    return false;
                case AsyncOperation operation:
                    return operation.isDone;
                default:
                    return true;
            }
        }

        /// <summary>Runs the coroutine on until it yields something to wait for, or ends.</summary>
        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.Done)
            {
                var top = coroutine.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    coroutine.Stop();
                    return;
                }
                if (coroutine.Done)
                {
                    return;
                }
                if (!moved)
                {
                    coroutine.Stack.Pop();
                    if (coroutine.Stack.Count == 0)
                    {
                        coroutine.Stop();
                        ResumeWaitingOn(coroutine);
                        return;
                    }
                    continue;
                }
                var yielded = top.Current;
                if (yielded is IEnumerator nested)
                {
                    coroutine.Stack.Push(nested);
                    continue;
                }
                if (yielded is Coroutine other && other.Done)
                {
                    continue;
                }
                coroutine.WaitingSinceFrame = Time.frameCount;
                if (yielded is WaitForSeconds wait)
                {
                    coroutine.WaitUntilTime = Time.time + wait.Seconds;
                }
                coroutine.Waiting = yielded is YieldInstruction ? yielded : NextFrame;
                return;
            }
        }
    }
}
