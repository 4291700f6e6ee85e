/*
 * Blocks input during activity and shows a spinner only after a delay. StartIndicator opens
 * InteractionBlockerDialog at once and schedules ActivityIndicatorDialog for 0.5 s later, and once
 * the spinner shows it stays for at least another 0.5 s. StopIndicator sets disable and closes
 * both dialogs at once unless that minimum time is running, in which case FinishDelay closes them.
 * Example: a stop at 0.3 s cancels the pending timer and the spinner never appears; a stop at 0.7
 * s waits until FinishDelay at about 1.0 s. The promise from StopIndicator resolves when the
 * dialogs close.
 */
namespace Assets._SuperSpellSaga.Scripts.Network
{
    using Assets._SuperSpellSaga.Scripts.ActivityIndicator;
    using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
    using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
    using GameUtilities.Communication.Registries.impl;
    using GameUtilities.Communication.Services.api;
    using Galbezo.Promises;
    using RSG;

    public class ActivityIndicatorService : IService
    {
        TimerHandle timerHandle;
        /// <summary>
        /// True while the spinner's minimum display time runs; while set, DisableIndicator does
        /// nothing.
        /// </summary>
        bool delayedDisable;
        /// <summary>
        /// Set by a stop request; DisableIndicator closes the dialogs only when this is set.
        /// </summary>
        bool disable;
        /// <summary>
        /// Resolver for the latest StopIndicator promise; cleared once it is resolved.
        /// </summary>
        IPromiseResolver promise;

        public ActivityIndicatorService()
        {
        }

        public IPromise StartIndicator()
        {
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<InteractionBlockerDialog>();
            // If the activity ends before 0.5 s, only the blocker was ever shown.
            this.timerHandle = GlobalContext.GetService<TimerService>().AddTimer(EnableIndicator, 0.5f);
            this.delayedDisable = false;
            // Resets state from any earlier cycle, so an old stop request does not close this new
            // one.
            this.disable = false;

            // Resolves at once; callers do not wait for either dialog to open.
            return Promise.Resolved();
        }

        public IPromise StopIndicator()
        {
            Promise returnedPromise = new Promise();
            // A second stop before the first resolves replaces this resolver; the earlier
            // resolver is resolved together with the new promise.
            IPromiseResolver previous = this.promise;
            if(previous != null)
            {
                returnedPromise.Then(() => previous.Resolve(null));
            }
            this.promise = new PromiseResolver(returnedPromise);
            this.disable = true;
            DisableIndicator();
            return returnedPromise;
        }

        public IPromise<T> StopIndicator<T>(T custom)
        {
            // Same flow as StopIndicator, but custom is handed to PromiseResolver<T> together with
            // the typed promise.
            Promise<T> returnedPromise = new Promise<T>();
            IPromiseResolver previous = this.promise;
            if(previous != null)
            {
                returnedPromise.Then(value => previous.Resolve(null));
            }
            this.promise = new PromiseResolver<T>(returnedPromise, custom);
            this.disable = true;
            DisableIndicator();
            return returnedPromise;
        }

        private void EnableIndicator()
        {
            // Set before the spinner opens, so a stop that arrives in the next 0.5 s is deferred
            // to FinishDelay.
            this.delayedDisable = true;
            this.timerHandle = GlobalContext.GetService<TimerService>().AddTimer(FinishDelay, 0.5f);
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<ActivityIndicatorDialog>();
        }

        private void FinishDelay()
        {
            // The timer has fired, so its handle is cleared before the deferred stop check.
            this.timerHandle = null;
            this.delayedDisable = false;
            DisableIndicator();
        }

        private void DisableIndicator()
        {
            if(!this.delayedDisable && this.disable)
            {
                // Cancels the pending enable timer when the stop comes first, which keeps the
                // spinner from ever appearing.
                GlobalContext.GetService<TimerService>().RemoveTimer(this.timerHandle);
                GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(typeof(ActivityIndicatorDialog));
                GlobalContext.GetSignal<CloseDialogSignal>().Dispatch(typeof(InteractionBlockerDialog));
                // Null when no stop request is waiting, for example when FinishDelay runs after
                // the dialogs were already closed.
                if(this.promise != null)
                {
                    this.promise.Resolve(null);
                    this.promise = null;
                }
            }
        }
    }
}
