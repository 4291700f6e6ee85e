/*
 * Logs a message to Unity's console, prefixed with a Photon tag and Time.time.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer
{
    public static class PhotonLog
    {
        public static void Log(string message)
        {
            Debug.Log(string.Format("[Photon][{0}] {1}", new object[] { Time.time, message }));
        }
    }
}
