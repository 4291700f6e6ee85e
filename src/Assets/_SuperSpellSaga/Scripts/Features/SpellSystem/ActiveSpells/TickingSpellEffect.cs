/*
 * Timed spell effect that runs a wrapped effect every tickInterval match ticks while it is active.
 * Activate schedules the first run relative to the current tick and subscribes to match ticks. On
 * the scheduled tick the wrapped effect runs, and the next run is scheduled only after that effect
 * signals it has finished, so runs never overlap. Deactivation stops listening and, unless the
 * effect timed out, stops the sound returned by the optional handle function.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.Abstract;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using System;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells
{
    public class TickingSpellEffect : AActiveSpellEffect
    {
        private readonly ObscuredInt tickInterval;
        private readonly ISpellEffect tickEffect;

        /// <summary>
        /// This handle will be stopped when deactivated before expiring
        /// </summary>
        private Func<AudioPlayerHandle> activeAudioHandleFunc;

        private bool isActive;
        /// <summary>
        /// Compared for equality with the current tick, so a run happens only on that exact tick.
        /// For example, activation at tick 10 with interval 3 gives 13, and a run that finishes at
        /// tick 13 schedules the next for 16.
        /// </summary>
        private ObscuredInt nextTick;

        public TickingSpellEffect(
            ISpellEffect effect, 
            ObscuredInt activeDuration, 
            ObscuredInt tickInterval,
            Func<AudioPlayerHandle> activeAudioHandleFunc = null)
            : base(activeDuration)
        {
            this.tickInterval = tickInterval;
            tickEffect = effect;
            this.activeAudioHandleFunc = activeAudioHandleFunc;
        }

        public override ISpellEffect Clone()
        {
            // Clones share the same wrapped effect instance and handle function; only the tick
            // state is new.
            return new TickingSpellEffect(this.tickEffect, this.activeDuration, this.tickInterval, this.activeAudioHandleFunc);
        }

        #region [ Public ]
        public override void Activate()
        {
            isActive = true;
            this.SetupNextEffectTick();

            GlobalContext.GetSignal<MatchTickSignal>().AddListener(this.OnTick);
        }

        public override void Deactivate(ESpellEffectTriggers trigger)
        {
            this.isActive = false;
            GlobalContext.GetSignal<MatchTickSignal>().RemoveListener(this.OnTick);

            // On timeout the sound is left to play to its end, while any other trigger stops it
            // early. The handle is fetched here rather than at construction, so it reflects the
            // sound playing now.
            if (this.activeAudioHandleFunc != null && trigger != ESpellEffectTriggers.OnTimeOut)
            {    
                var handle = this.activeAudioHandleFunc();
                if (handle != null)
                {
                    GlobalContext.GetService<AudioPlayerService>().StopSound(handle);
                }
            }

            // Called last, so execution finishes only after the tick listener is gone.
            base.Deactivate(trigger);
        }
        #endregion [ Public ]

        #region [ Protected ]
        protected void Tick()
        {
            // The listener is added before Execute, so a wrapped effect that finishes inside
            // Execute is still caught.
            this.tickEffect.ExecutionFinishedSignal.AddListenerOnce(this.OnTickEffectFinished);
            this.tickEffect.Execute(this.spellData);
        }
        #endregion [ Protected ]

        #region [ Private ]
        private void OnTick()
        {
            var currentTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;

            if (this.nextTick == currentTick)
            {
                this.Tick();
            }
        }

        private void OnTickEffectFinished(ISpellEffectResult spellEffectResult)
        {
            // Stops an effect that finishes after deactivation from scheduling another run.
            if (this.isActive)
            {
                this.SetupNextEffectTick();
            }
        }

        private void SetupNextEffectTick()
        {
            this.nextTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick + this.tickInterval;
        }
        #endregion [ Private ]
    }
}
