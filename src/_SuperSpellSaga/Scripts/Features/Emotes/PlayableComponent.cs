/*
 * Tracks whether something is playing and raises a finish signal when it ends. Subclasses supply
 * the actual start in StartPlay and may extend Finish.
 */
using System;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents.Handlers;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace _SuperSpellSaga.Scripts.Features.Emotes
{
    public class PlayableComponent : MonoBehaviour, IPlayable, IDisposable
    {
        private readonly Signal onPlayingFinishedSignal = new Signal();
        public ISignal OnPlayingFinishedSignal => onPlayingFinishedSignal;
        public bool IsPlaying { get; private set; }

        public void Stop()
        {
            if (IsPlaying)
            {
                // Stop finishes only when something was playing, so repeated calls dispatch once.
                Finish();
            }
        }

        public void Play()
        {
            if (!IsPlaying)
            {
                // IsPlaying is set before StartPlay, so a Play call made during StartPlay is
                // ignored.
                IsPlaying = true;
                StartPlay();
            }
        }

        public virtual void Dispose()
        {
            // Only the finish listeners are cleared; IsPlaying keeps its current value.
            onPlayingFinishedSignal.ClearListeners();
        }

        protected virtual void Finish()
        {
            IsPlaying = false;
            onPlayingFinishedSignal.Dispatch();
        }

        protected virtual void StartPlay()
        {
        }
    }
}
