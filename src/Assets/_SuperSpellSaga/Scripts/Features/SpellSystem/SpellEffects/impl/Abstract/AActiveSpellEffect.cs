/*
 * Base for timed spell effects. Execute does not start the effect: it stores the cast data, wraps
 * this effect with the current tick and the duration in an ActiveSpell, and dispatches that on the
 * set signal, leaving activation to whoever handles it. Deactivate finishes the execution, so
 * subclasses that override it must call the base.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.ActiveSpells;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using JetBrains.Annotations;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl.Abstract
{
    /// <summary>
    /// Base class for Active timed spells, i.E. starting and ending a Status Effect with a duration.
    /// 
    /// One MUST call or override the base suring Active Effect activating/deactivating.
    /// </summary>
    public abstract class AActiveSpellEffect : ASpellEffect, IActiveSpellEffect
    {
        protected readonly ObscuredInt activeDuration;

        /// <summary>
        /// Null until Execute runs, so subclass Activate and Deactivate code depends on Execute
        /// having been called first.
        /// </summary>
        [CanBeNull]
        protected SpellCastVO spellData { get; private set; }

        protected AActiveSpellEffect(ObscuredInt activeDuration)
        {
            this.activeDuration = activeDuration;
        }

        public override void Execute(SpellCastVO castVo)
        {
            this.spellData = castVo;
            var currentTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;
            var signal = GlobalContext.GetSignal<SetActiveSpellEffectSignal>();
            signal.Dispatch(new ActiveSpell(castVo, this,currentTick, this.activeDuration));
        }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate(ESpellEffectTriggers trigger)
        {
            // Ends the execution begun in Execute; overrides reach this only through the base
            // call.
            this.FinishExecution();
        }
    }
}
