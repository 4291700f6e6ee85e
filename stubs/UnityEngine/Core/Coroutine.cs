// Stand-in for the Unity engine's Coroutine: a routine started by a MonoBehaviour and stepped on the
// host's frames; another coroutine may yield it to wait for its end, and goes on as it ends (a stopped one
// never ends), as in the engine.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();

        /// <summary>What the coroutine waits on now, and the frame in which it began to wait.</summary>
        internal object Waiting;
        internal int WaitingSinceFrame;
        internal float WaitUntilTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Root = routine;
            Stack.Push(routine);
        }

        internal bool Done { get; private set; }

        internal void Stop()
        {
            Done = true;
            Stack.Clear();
            Coroutines.Running.Remove(this);
        }
    }
}
