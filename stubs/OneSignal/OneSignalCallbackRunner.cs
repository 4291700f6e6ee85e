// Stand-in helper for the OneSignal push SDK: runs the SDK's answers on a later frame, as the
// SDK's own callbacks arrive, from a hidden object that survives scene loads.
using System;
using System.Collections;
using UnityEngine;

internal sealed class OneSignalCallbackRunner : MonoBehaviour
{
    private static OneSignalCallbackRunner instance;

    public static void RunLater(Action action)
    {
        if (instance == null)
        {
            var host = new GameObject("OneSignalCallbackRunner");
            DontDestroyOnLoad(host);
            instance = host.AddComponent<OneSignalCallbackRunner>();
        }
        instance.StartCoroutine(RunNextFrame(action));
    }

    private static IEnumerator RunNextFrame(Action action)
    {
        yield return null;
        action();
    }
}
