// Part of the stand-in for the HTTP client library: hands finished requests from their tasks to the
// host's frame loop. A hidden RequestCallbackPump runs, on each frame, the callbacks queued since the
// last one; it is made on the first send (and again after the host has cleared its objects).
using System;
using System.Collections.Concurrent;
using UnityEngine;

namespace BestHTTP
{
    internal static class RequestCallbacks
    {
        private static readonly ConcurrentQueue<Action> Finished = new ConcurrentQueue<Action>();

        private static RequestCallbackPump pump;

        /// <summary>Makes the pump if there is none; called on the frame loop's thread.</summary>
        internal static void EnsurePump()
        {
            if (pump == null)
            {
                var host = new GameObject("HTTPRequestCallbacks");
                UnityEngine.Object.DontDestroyOnLoad(host);
                pump = host.AddComponent<RequestCallbackPump>();
            }
        }

        /// <summary>Queues a finished request's callback; called from any thread.</summary>
        internal static void Enqueue(Action callback)
        {
            Finished.Enqueue(callback);
        }

        /// <summary>Runs the callbacks queued so far, in the order the requests finished.</summary>
        internal static void RunQueued()
        {
            var count = Finished.Count;
            for (var i = 0; i < count && Finished.TryDequeue(out var callback); i++)
            {
                try
                {
                    callback();
                }
                catch (Exception exception)
                {
                    // As the engine does with a failing Update: logged, and the others still run.
                    Debug.LogException(exception);
                }
            }
        }
    }
}
