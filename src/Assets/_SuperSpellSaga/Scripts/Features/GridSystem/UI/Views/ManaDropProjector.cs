/*
 * Aims the imploder at the target and plays the particles, then finishes as a coroutine after the
 * emitter's main duration and stops emission.
 */
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class ManaDropProjector :
        MonoBehaviour
    {
        [SerializeField]
        private ParticleSystem emitter;

        [SerializeField]
        private ImplodingEmitter imploder;

        public IEnumerator Emit(Transform target)
        {
            imploder.targetPos = target;
            emitter.Play();

            yield return new WaitForSeconds(emitter.main.duration);

            emitter.Stop();
        }
    }
}
