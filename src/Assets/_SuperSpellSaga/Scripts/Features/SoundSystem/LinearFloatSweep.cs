/*
 * Moves a float from a start value to a target over a duration in fixed ticks, driven by the
 * TimerService, and reports each step to a callback along with the caller's handle. StartFadeOut
 * registers the first tick, and each Update registers the next one until the time runs out. The
 * last tick sends the exact target with true, so the caller knows the sweep has ended. Stop
 * removes any pending timer.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    public class LinearFloatSweep<THandle>
    {
        private readonly float tickTime = 0.2f;
        private THandle handle = default(THandle);
        private System.Action<THandle, float, bool> callback;
        private float leftTime;
        private readonly float duration;
        private readonly float startValue;
        private readonly float targetValue;
        private TimerHandle tickHandle;

        public LinearFloatSweep(Action<THandle, float, bool> callback, THandle handle, float startValue, float targetValue, float duration, float tickTime = 0.2f)
        {
            this.callback = callback;
            this.handle = handle;
            this.startValue = startValue;
            this.targetValue = targetValue;
            this.duration = duration;
            this.leftTime = duration;
            this.tickTime = tickTime;
        }

        public void StartFadeOut()
        {
            tickHandle = GlobalContext.GetService<TimerService>()
                .AddTimer(new Action(Update), this.tickTime);
        }

        public void Stop()
        {
            if (tickHandle != null)
                GlobalContext.GetService<TimerService>().RemoveTimer(tickHandle);
        }

        private void Update()
        {
            this.leftTime -= this.tickTime;

            // A zero or very short duration lands here on the first tick, so the division below
            // never runs with a zero duration. Clearing the handle makes a later Stop do nothing.
            if (this.leftTime <= 0)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(tickHandle);
                this.tickHandle = null;
                callback(this.handle, targetValue, true);
            }
            else
            {
                // Interpolates by the fraction of the duration still remaining. With start 1,
                // target 0, duration 1 and tick 0.2, the first tick leaves 0.8 and sends 0 - 0.8 *
                // (0 - 1) = 0.8. The start value itself is never sent.
                var newValue = this.targetValue - (this.leftTime / this.duration) * (this.targetValue - this.startValue);
                this.callback(this.handle, newValue, false);

                this.tickHandle = GlobalContext.GetService<TimerService>()
                    .AddTimer(new Action(Update), this.tickTime);
            }

        }
    }
}
