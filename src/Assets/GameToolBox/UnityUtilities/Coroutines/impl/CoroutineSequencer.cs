/*
 * Runs a list of coroutine factories one after another on this component, starting each only after
 * the previous one completes, then calls the finished callback. Play stops any current run and
 * either starts at once or, if the component is inactive, defers the start to OnEnable through
 * playOnEnable. Disabling mid-run stops it and re-arms playOnEnable, so the whole sequence
 * restarts from its first entry on re-enable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets.GameToolBox.UnityUtilities.Coroutines.impl
{
    public class CoroutineSequencer : MonoBehaviour
    {
        public int SequenceLength { get { return sequence.Count; } }
        public bool IsPlaying { get; private set; }

        private bool playOnEnable;
        private Action finishedCallback;
        /// <summary>
        /// Factories, not enumerators: each is called at play time, so every run gets a fresh
        /// enumerator.
        /// </summary>
        private readonly List<Func<IEnumerator>> sequence = new List<Func<IEnumerator>>(); 

        private void OnEnable()
        {
            if (playOnEnable)
            {
                playOnEnable = false;
                StartCoroutine(PlaySequence());
            }
        }

        private void OnDisable()
        {
            if (IsPlaying)
            {
                Stop();
                // Set after Stop because Stop clears IsPlaying, which would otherwise lose the
                // pending restart.
                playOnEnable = true;
            }
        }

        public void AddToSequence(Func<IEnumerator> routine)
        {
            sequence.Add(routine);
        }

        public void ClearSequence()
        {
            sequence.Clear();
        }

        public void SetFinishedCallback(Action callback)
        {
            finishedCallback = callback;
        }

        public void Play()
        {
            Stop();

            if (isActiveAndEnabled)
            {
                playOnEnable = false;
                StartCoroutine(PlaySequence());
            }
            else
            {
                playOnEnable = true;
            }
        }

        public void Stop()
        {
            StopAllCoroutines();
            IsPlaying = false;
        }

        private IEnumerator PlaySequence()
        {
            IsPlaying = true;

            foreach (var routine in sequence)
            {
                var routineCoroutine = routine();
                // Yielding the nested coroutine makes this loop wait until that routine finishes.
                yield return StartCoroutine(routineCoroutine);
            }

            IsPlaying = false;
            finishedCallback.TryInvoke();
        }
    }
}
