// Part of the stand-in for the multiplayer service's client: the hidden component that, on each frame
// of the host's frame loop, runs what PhotonCallbacks has queued on earlier frames. It works through a
// coroutine, which the engine stand-in resumes every frame.
using System.Collections;
using UnityEngine;

internal sealed class PhotonCallbackPump : MonoBehaviour
{
    internal void Begin()
    {
        StartCoroutine(RunEachFrame());
    }

    private IEnumerator RunEachFrame()
    {
        while (true)
        {
            yield return null;
            PhotonCallbacks.RunDue();
        }
    }
}
