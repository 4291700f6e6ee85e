/*
 * Destroys the entries a selector picks on each target's grid and reports them as the result. Each
 * target gets its own DestroyGridEntriesComponent configured with the selector, mana type and
 * destruction source, run on behalf of the cast's effect proxy. The destroyed entries from all
 * targets are merged into one list. The nested result type exposes that list and counts as
 * successful only when at least one entry was destroyed.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffectComponents;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    public class DestroyGridEntriesSpellEffect : ASpellEffect
    {
        readonly IGridEntrySelector selector;
        readonly ManaDefinition manaType;
        readonly EDestructionSources source;
        IList<DestroyedGridEntryVo> destroyedGridEntries;

        public DestroyGridEntriesSpellEffect(IGridEntrySelector selector, ManaDefinition manaType, EDestructionSources source)
        {
            this.selector = selector;
            this.manaType = manaType;
            this.source = source;
        }

        public override void Execute(SpellCastVO castVo)
        {
            var destroyedGridEntries = new List<DestroyedGridEntryVo>();
            foreach (var targetEntry in castVo.Targets)
            {
                DestroyGridEntriesComponent component = new DestroyGridEntriesComponent(selector, manaType, source);
                // The component acts for the cast's effect proxy rather than castVo.Caster.
                component.Caster = castVo.EffectProxy;
                destroyedGridEntries.AddRange(component.Execute(targetEntry.Player));
            }
            // The field is set before base.Execute because that call finishes execution, and
            // CreateResult reads the field to build the result.
            this.destroyedGridEntries = destroyedGridEntries;
            base.Execute(castVo);
        }

        protected override ISpellEffectResult CreateResult()
        {
            return new DestroyEntriesSpellEffectResult(destroyedGridEntries);
        }
        public override ISpellEffect Clone()
        {
            return new DestroyGridEntriesSpellEffect(selector, manaType, source);
        }
        public class DestroyEntriesSpellEffectResult : ISpellEffectResult
        {
            public DestroyEntriesSpellEffectResult(IList<DestroyedGridEntryVo> destroyedGridEntries)
            {
                DestroyeGridEntries = destroyedGridEntries;
            }

            public IList<DestroyedGridEntryVo> DestroyeGridEntries { get; private set; }

            /// <summary>
            /// With no targets or nothing selected, the list is empty and the result reports
            /// failure, even though the effect still finished.
            /// </summary>
            public bool WasSuccessfull { get { return DestroyeGridEntries.Count > 0; } }
        }
    }
}
