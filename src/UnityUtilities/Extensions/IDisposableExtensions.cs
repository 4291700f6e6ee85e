/*
 * Ties the lifetime of a disposable to a component's GameObject by fetching or adding an observer
 * component and hooking Dispose to its destroy or disable signal. Both methods return the same
 * disposable, so the call can be chained right after creating it.
 */
using System;
using UnityEngine;
using UnityUtilities.Common;

namespace UnityUtilities.Extensions
{
    public static class IDisposableExtensions
    {
        public static IDisposable DestroyWithGameObject(this IDisposable disposable, Component component)
        {
            GameObjectObserver observer = component.RequireComponent<GameObjectObserver>();
            observer.OnDestroySignal.AddListenerOnce(disposable.Dispose);
            return disposable;
        }

        public static IDisposable DestroyOnDisable(this IDisposable disposable, Component component)
        {
            GameObjectObserver observer = component.RequireComponent<GameObjectObserver>();
            observer.OnDisableSignal.AddListenerOnce(disposable.Dispose);
            return disposable;
        }
    }
}
