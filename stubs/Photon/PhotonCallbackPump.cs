// Part of the stand-in for the multiplayer service's client: the hidden component whose Update, on
// each frame of the host's frame loop, runs what PhotonCallbacks has queued before that frame.
using UnityEngine;

internal sealed class PhotonCallbackPump : MonoBehaviour
{
    private void Update()
    {
        PhotonCallbacks.RunDue();
    }
}
