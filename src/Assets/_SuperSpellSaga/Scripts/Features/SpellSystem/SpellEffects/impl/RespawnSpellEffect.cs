/*
 * Respawns the entries that a DestroyGridEntriesSpellEffect destroyed. For each cast target, and
 * each player that targetSelector picks, it spawns one new entry per destroyed entry, reusing that
 * entry's attachment and ESpawnSources.ActiveSpell as the source. It reads the destroy effect's
 * Result, so that effect has to have produced a result before this Execute runs. If Result is not
 * a DestroyEntriesSpellEffectResult, nothing is spawned for that target.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets.GameToolBox.GameUtilities.Pooling.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class RespawnSpellEffect : ASpellEffect
    {
        private readonly ISpellTargetSelector targetSelector;
        private readonly DestroyGridEntriesSpellEffect destroyGridEntriesSpellEffect;

        public RespawnSpellEffect(DestroyGridEntriesSpellEffect destroyGridEntriesSpellEffect, ISpellTargetSelector targetSelector)
        {
            this.destroyGridEntriesSpellEffect = destroyGridEntriesSpellEffect;
            this.targetSelector = targetSelector;
        }

        #region implemented abstract members of ASpellEffect

        public override void Execute(SpellCastVO castVo)
        {
            // A new spawn component is made for each Execute call.
            var spawnComponent = new SpawnGridEntryComponent();
            foreach (var target in castVo.Targets)
            {
                var result = destroyGridEntriesSpellEffect.Result as DestroyGridEntriesSpellEffect.DestroyEntriesSpellEffectResult;
                if (result != null)
                {
                    var channels = ListPool<SuperSpellPlayer>.Get();
                    // The selector works on the whole cast, so every target gets the same set of
                    // players; the pooled list is returned after each target.
                    targetSelector.SelectTargets(castVo, channels);
                    foreach (var channel in channels)
                    {
                        foreach (var entryVo in result.DestroyeGridEntries)
                        {
                            // The number of spawns multiplies: 2 targets, 2 picked players and 3
                            // destroyed entries give 12 spawns.
                            spawnComponent.Execute(target.Player, channel, ESpawnSources.ActiveSpell, entryVo.Attachment);
                        }
                    }
                    ListPool<SuperSpellPlayer>.Pool(channels);
                }
            }
            base.Execute(castVo);
        }

        public override ISpellEffect Clone()
        {
            // The copy shares the same destroy effect and selector, so it reads the same Result.
            return new RespawnSpellEffect(destroyGridEntriesSpellEffect, targetSelector);
        }

        #endregion
    }
}
