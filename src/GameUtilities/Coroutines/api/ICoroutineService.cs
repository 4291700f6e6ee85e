using System.Collections;
using GameUtilities.Communication.Services.api;
using UnityEngine;

namespace GameUtilities.Coroutines.api
{
    /// <summary>
    /// Runs coroutines for callers that have no behaviour of their own.
    /// </summary>
    public interface ICoroutineService : IService
    {
        Coroutine StartCoroutine(IEnumerator enumerator);

        void StopCoroutine(IEnumerator enumerator);

        void StopCoroutine(Coroutine coroutine);

        void StopAllCoroutines();
    }
}
