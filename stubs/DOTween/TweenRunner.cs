// Part of the stand-in for the tween library: the hidden component that advances every live tween by
// Time.deltaTime on each Update of the host's frame loop, as the library's own updater component does.
// An exception from a tween's callback is logged and the other tweens go on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;

        private readonly List<Tweener> tweeners = new List<Tweener>();

        internal static void Add(Tweener tweener)
        {
            if (instance == null)
            {
                var host = new GameObject("[DOTween]");
                instance = host.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(host);
            }
            instance.tweeners.Add(tweener);
        }

        private void Update()
        {
            foreach (var tweener in tweeners.ToArray())
            {
                try
                {
                    tweener.Advance(Time.deltaTime);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
            tweeners.RemoveAll(tweener => !tweener.IsActive());
        }
    }
}
