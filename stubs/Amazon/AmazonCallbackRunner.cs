// Stand-in helper for the AWS SDK: runs the SDK's answers on a later frame, as the SDK's own
// callbacks arrive, from a hidden object that survives scene loads.
namespace Amazon
{
    using System;
    using System.Collections;
    using UnityEngine;

    internal sealed class AmazonCallbackRunner : MonoBehaviour
    {
        private static AmazonCallbackRunner instance;

        public static void RunLater(Action action)
        {
            if (instance == null)
            {
                var host = new GameObject("AmazonCallbackRunner");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<AmazonCallbackRunner>();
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
