/*
 * Asks an ISpellTargetSelector for target players, builds a target entry for each one on a clone
 * of the cast, and then finishes at once.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class TargetSelectorSpellEffect : ASpellEffect
    {
        private readonly ISpellTargetSelector targetSelector;

        public TargetSelectorSpellEffect(ISpellTargetSelector targetSelector)
        {
            this.targetSelector = targetSelector;
        }

        public override void Execute(SpellCastVO castVo)
        {
            SpellCastVO clone = castVo.Clone(false);
            // The list is borrowed from a shared pool and returned below, so it must not be kept
            // beyond this method.
            List<SuperSpellPlayer> targetPlayers = Assets.GameToolBox.GameUtilities.Pooling.impl.ListPool<SuperSpellPlayer>.Get();
            // The selector reads the original cast and fills the list.
            targetSelector.SelectTargets(castVo, targetPlayers);
            foreach (var targetPlayer in targetPlayers)
            {
                // Each entry points at the clone, not at the original cast.
                clone.Targets.Add(new SpellCastTargetVO(clone, targetPlayer));
            }

            Assets.GameToolBox.GameUtilities.Pooling.impl.ListPool<SuperSpellPlayer>.Pool(targetPlayers);

            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            return new TargetSelectorSpellEffect(targetSelector);
        }
    }
}
