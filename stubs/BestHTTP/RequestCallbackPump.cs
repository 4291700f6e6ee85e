// Part of the stand-in for the HTTP client library: the hidden component whose Update, on each frame
// of the host's frame loop, runs the callbacks of the requests that have finished.
using UnityEngine;

namespace BestHTTP
{
    internal sealed class RequestCallbackPump : MonoBehaviour
    {
        private void Update()
        {
            RequestCallbacks.RunQueued();
        }
    }
}
