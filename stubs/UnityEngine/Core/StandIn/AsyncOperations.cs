// Part of the Unity engine stand-in: the asynchronous operations (scene loads and unloads, resource
// loads) waiting for the host's next frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal static class AsyncOperations
    {
        internal static readonly List<AsyncOperation> Pending = new List<AsyncOperation>();

        /// <summary>Finishes the operations asked for before this frame, in the order asked; the coroutines
        /// waiting on each go on as it completes.</summary>
        internal static void RunFrame()
        {
            foreach (var operation in Pending.ToList())
            {
                if (operation.Advance())
                {
                    Pending.Remove(operation);
                    Coroutines.ResumeWaitingOn(operation);
                }
                else
                {
                    // A scene load held back from activation blocks the ones asked after it, as in the engine.
                    break;
                }
            }
        }
    }
}
