// Stand-in for the Unity engine's AsyncOperation: work (a scene load, an unload, a resource load) that
// the host finishes on a later frame; coroutines can yield it.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action finish;
        private readonly bool waitsForActivation;

        internal AsyncOperation(Action finish, bool waitsForActivation)
        {
            this.finish = finish;
            this.waitsForActivation = waitsForActivation;
            allowSceneActivation = true;
            StandIn.AsyncOperations.Pending.Add(this);
        }

        public bool isDone { get; private set; }

        public float progress { get; private set; }

        public bool allowSceneActivation { get; set; }

        /// <summary>Does the work itself.</summary>
        internal virtual void Finish()
        {
            finish?.Invoke();
        }

        /// <summary>Moves the operation on by one frame; returns true once it is done.</summary>
        internal bool Advance()
        {
            if (waitsForActivation && !allowSceneActivation)
            {
                progress = 0.9f;
                return false;
            }
            Finish();
            progress = 1f;
            isDone = true;
            return true;
        }
    }
}
