/*
 * Copies selected grid entries on each target's grid by spawning a new entry with the same
 * attachment for every entry the selector picks. Selection and spawning happen per target, with
 * the caster and the target player passed to the spawn component. The effect finishes
 * synchronously once all targets are handled.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class CloneEntrySpellEffect : ASpellEffect
    {
        readonly ESpawnSources source;
        readonly IGridEntrySelector selector;
        readonly ObscuredInt count;
        /// <summary>
        /// Each effect instance reuses one spawn component for every spawn it makes; a clone gets
        /// its own.
        /// </summary>
        readonly SpawnGridEntryComponent spawnGridEntryComponent = new SpawnGridEntryComponent();

        public CloneEntrySpellEffect(ESpawnSources source, IGridEntrySelector selector, ObscuredInt count)
        {
            this.source = source;
            this.selector = selector;
            this.count = count;
        }

        public override void Execute(SpellCastVO castVo)
        {
            foreach (var targetEntry in castVo.Targets)
            {
                // The list is borrowed from a shared pool and handed back after spawning, so it
                // must not be kept after Pool is called.
                var entriesToClone = ListPool<IGridEntry>.Get();
                // Selection completes before any spawning, so entries spawned in the loop below
                // are not in this list and are not cloned again.
                selector.SelectEntries(GlobalContext.GetModel<IGridModel>().GetGrid(targetEntry.Player), null, entriesToClone);
                foreach (IGridEntry entry in entriesToClone)
                {
                    spawnGridEntryComponent.Execute(castVo.Caster, targetEntry.Player, source, entry.Attachment, null);
                }
                ListPool<IGridEntry>.Pool(entriesToClone);
            }
            FinishExecution();
        }

        public override ISpellEffect Clone()
        {
            return new CloneEntrySpellEffect(source, selector, count);
        }
    }
}
