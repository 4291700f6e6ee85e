// Stand-in helper for the native plugins: runs the plugins' answers on a later frame, as the
// device's own callbacks arrive, from a hidden object that survives scene loads.
namespace VoxelBusters.NativePlugins
{
    using System;
    using System.Collections;
    using UnityEngine;

    internal sealed class NativePluginsCallbackRunner : MonoBehaviour
    {
        private static NativePluginsCallbackRunner instance;

        public static void RunLater(Action action)
        {
            if (instance == null)
            {
                var host = new GameObject("NativePluginsCallbackRunner");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<NativePluginsCallbackRunner>();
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
