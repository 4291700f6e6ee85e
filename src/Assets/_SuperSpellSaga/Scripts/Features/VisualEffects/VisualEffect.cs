/*
 * A visual effect that is returned to a pool or destroyed when it ends. StartEffect marks it
 * running; for a one-shot it then calls StopEffect, which ends it now or after stopDelay seconds
 * via a coroutine. Ending clears IsRunning, invokes OnPrepareStop, then pools or destroys the
 * object depending on isPoolable. Before pooling, BeforePool clears trails and particles and
 * rebinds initialized animators so a reused instance starts without leftovers.
 */
using System.Collections;
using Assets.GameToolBox.GameUtilities.Pooling.api;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.Features.VisualEffects
{
    [DisallowMultipleComponent]
    public class VisualEffect : MonoBehaviour, IPoolable
    {
        /// <summary>
        /// Seconds to wait between a stop request and the effect's removal; 0 or less removes it at
        /// once.
        /// </summary>
        [SerializeField]
        private float stopDelay;

        [SerializeField]
        private UnityEvent onPrepareStop = new UnityEvent();

        [SerializeField]
        private bool isPoolable = true;

        public UnityEvent OnPrepareStop => onPrepareStop;

        public bool IsRunning { get; private set; }

        public bool IsPoolable => isPoolable;

        public virtual void StartEffect(bool oneShot)
        {
            IsRunning = true;

            if (oneShot)
            {
                // A one-shot with stopDelay 2 therefore lives two seconds; with 0 it is pooled
                // within this same call.
                StopEffect();
            }
        }

        public virtual void StopEffect()
        {
            // Stopping an effect that is not running does nothing, so a second stop after removal
            // cannot pool it twice.
            if (IsRunning)
            {
                if (stopDelay > 0.0f)
                {
                    // Cancels any earlier pending stop, so calling StopEffect twice restarts the
                    // delay instead of running two stop coroutines.
                    StopAllCoroutines();
                    StartCoroutine(PerformStop());
                }
                else
                {
                    PoolOrDestroy();
                }
            }
        }

        /// <summary>
        /// Explicit implementation, so it is reachable only through the IPoolable interface.
        /// </summary>
        void IPoolable.BeforePool()
        {
            // Passing true includes inactive children, so disabled parts are reset too.
            var trails = GetComponentsInChildren<TrailRenderer>(true);
            foreach (var trail in trails)
            {
                trail.Clear();
            }

            var particleSystems = GetComponentsInChildren<ParticleSystem>(true);
            foreach (var particleSystem in particleSystems)
            {
                particleSystem.Clear(true);
            }

            var animators = GetComponentsInChildren<Animator>(true);
            foreach (var animator in animators)
            {
                if (animator.isInitialized)
                {
                    animator.Rebind();
                }
            }
        }
        
        private void PoolOrDestroy()
        {
            if (gameObject != null)
            {
                // IsRunning is cleared before the event fires, so listeners already see a stopped
                // effect.
                IsRunning = false;
                onPrepareStop.Invoke();

                if (isPoolable)
                {
                    gameObject.Pool();
                }
                else
                {
                    Destroy(gameObject);
                }
            }
        }
        
        private IEnumerator PerformStop()
        {
            // IsRunning stays true during this wait, so a further StopEffect call restarts the
            // delay.
            yield return new WaitForSeconds(stopDelay);
            PoolOrDestroy();
        }
    }
}
