/*
 * While this component's coroutine runs, it checks once per second whether the Photon client is
 * connected and, if so, logs a warning and disconnects it.
 */
using UnityEngine;
using System.Collections;

public class MenuNetworkObserver : MonoBehaviour
{
    public void Start ()
    {
        StartCoroutine(RunCheck());
    }

    private IEnumerator RunCheck()
    {
        while (true)
        {
            if (PhotonNetwork.connected)
            {
                Debug.LogWarning("Force disconnect from the photon network.");
                PhotonNetwork.Disconnect();
            }

            yield return new WaitForSeconds(1.0f);
        }
    }
}
