// Stand-in helper for the Facebook SDK: runs the SDK's answers on a later frame, as the SDK's own
// callbacks arrive, from a hidden object that survives scene loads.
namespace Facebook.Unity
{
    using System;
    using System.Collections;
    using UnityEngine;

    internal sealed class FacebookCallbackRunner : MonoBehaviour
    {
        private static FacebookCallbackRunner instance;

        public static void RunLater(Action action)
        {
            if (instance == null)
            {
                var host = new GameObject("FacebookCallbackRunner");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<FacebookCallbackRunner>();
            }
            instance.StartCoroutine(RunNextFrame(action));
        }

        private static IEnumerator RunNextFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
