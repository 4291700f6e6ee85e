/*
 * Builds an effect that plays destroyAudio and then destroys entries chosen at random. The
 * candidates are filtered by targetManaType and handed to a
 * MaximalAmountGridEntrySelectorDecorator with count. The destroy effect is wrapped in
 * OnSpellEffectSuccessfullSpellEffect with GetFollowupEffect as the factory, and that factory
 * returns a HealSpellEffect.
 */
using Collections.Filtering.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Selectors.EntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl
{
    [CreateAssetMenu(fileName = "SpellEffect_DestroyAndHeal", menuName = "SuperSpellSaga/Spells/Effects/Destroy and Heal", order = 1)]
    public class DestroyCardAndHealSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition manaType;

        /// <summary>
        /// A single definition rather than an array; it goes to ManaTypeGridEntryFilter with no
        /// null check, unlike DestroyTokensSpellEffectDefinition, which skips the filter when its
        /// target is null.
        /// </summary>
        [SerializeField]
        private ManaDefinition targetManaType;

        [SerializeField]
        private ObscuredInt count = 1;
        
        /// <summary>
        /// There is no initializer, so new assets start with the enum's default value instead of
        /// Effect.
        /// </summary>
        [SerializeField]
        private EDestructionSources source;

        [SerializeField]
        protected SpellAudioDefinition destroyAudio;

        public override ISpellEffect GetEffect()
        {
            CompositeFilter<IGridEntry> filter = new CompositeFilter<IGridEntry>();
            filter.Add(new ManaTypeGridEntryFilter(targetManaType));

            IGridEntrySelector gridSelector = new MaximalAmountGridEntrySelectorDecorator(new FilteredGridEntrySelectorDecorator(new RandomGridEntrySelector(), filter), count);
            
            return new SpellEffectSequence(
                new AudioSpellEffect(destroyAudio),
                new OnSpellEffectSuccessfullSpellEffect(
                    new DestroyGridEntriesSpellEffect(gridSelector, manaType, source),
                    GetFollowupEffect));
        }

        /// <summary>
        /// The result is ignored and the heal takes no parameters, so the number of entries
        /// destroyed does not change the heal this code builds.
        /// </summary>
        private static ISpellEffect GetFollowupEffect(ISpellEffectResult result)
        {
            return new HealSpellEffect();
        }
    }
}
