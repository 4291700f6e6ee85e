/*
 * Runs coroutines for code that is not a MonoBehaviour by forwarding them to a host component on
 * its own GameObject. The constructor creates that GameObject and keeps it across scene loads.
 * Callback invokes are started through the enumerator their Execute returns. Dispose destroys the
 * host and clears the field, after which the null checks make both stop methods do nothing.
 */
using System;
using System.Collections;
using GameUtilities.Coroutines.api;
using UnityEngine;
using UnityUtilities.Invocation;

namespace UnityUtilities.Coroutines.impl
{
    public class CoroutineService : ICoroutineService
    {
        private CoroutineHandler handler;

        public CoroutineService()
        {
            handler = new GameObject("[CoroutineService]").AddComponent<CoroutineHandler>();
            // Without this, the host would be destroyed on a scene change, ending every coroutine
            // it runs.
            UnityEngine.Object.DontDestroyOnLoad(handler.gameObject);
        }

        public Coroutine StartCoroutine(IEnumerator enumerator)
        {
            return handler.StartCoroutine(enumerator);
        }

        public Coroutine StartCoroutine(ICallbackInvoke invoke)
        {
            return handler.StartCoroutine(invoke.Execute());
        }
        
        public void StopCoroutine(IEnumerator enumerator)
        {
            if (handler != null)
            {
                handler.StopCoroutine(enumerator);
            }
        }
        
        public void StopCoroutine(Coroutine coroutine)
        {
            if (handler != null)
            {
                handler.StopCoroutine(coroutine);
            }
        }
        
        public void StopAllCoroutines()
        {
            handler.StopAllCoroutines();
        }
        
        public void Dispose()
        {
            if (handler != null)
            {
                // Destroying the GameObject also stops every coroutine running on it.
                GameObject.Destroy(handler.gameObject);
                handler = null;
            }
        }
    }
}
