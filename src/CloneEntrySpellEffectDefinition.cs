/*
 * Builds an effect that plays a spawn sound and then clones grid entries picked by a selector. The
 * selector chooses entries at random, keeps only those the filter accepts, and caps the result at
 * count. The filter ORs one meta-information filter per group with attachment-type filters for the
 * enabled spell, mana and token flags. That OR is then placed inside a CompositeFilter, which also
 * holds a mana-type filter when a target mana type is set.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Filters;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Collections.Filtering.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using Assets.GameToolBox.Collections.Filtering;
using System.Collections.Generic;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;

[CreateAssetMenu(fileName = "SpellEffect_CloneGridEntry", menuName = "SuperSpellSaga/Spells/Effects/Clone grid entry", order = 1)]
public class CloneEntrySpellEffectDefinition : ASpellEffectDefinition
{
    /// <summary>
    /// Holds one list per array element, since Unity's serializer does not store a list of lists
    /// directly.
    /// </summary>
    [System.Serializable]
    public class EffectMetaInformationGroup
    {
        [SerializeField]
        public List<EEffectMetaInformation> meta;
    }

    [SerializeField]
    private ObscuredInt count;
    [SerializeField]
    private ObscuredBool includeSpells;
    [SerializeField]
    private ObscuredBool includeMana;
    [SerializeField]
    private ObscuredBool includeTokens;
    [SerializeField]
    private ManaDefinition manaType;
    [SerializeField]
    private ManaDefinition targetManaType;
    [SerializeField]
    EffectMetaInformationGroup[] metaGroups;
    [SerializeField]
    private ESpawnSources source;
    [SerializeField]
    protected SpellAudioDefinition spawnAudio;

    public override ISpellEffect GetEffect()
    {
        OrFilter<IGridEntry> allFilter = new OrFilter<IGridEntry>();
        // Each group becomes its own filter over its meta list, so an entry accepted by any
        // group's filter passes the OR.
        foreach(EffectMetaInformationGroup metaGroup in metaGroups)
        {
            allFilter.Add(new MetaInformationGridEntryFilter(metaGroup.meta));
        }

        // Each enabled flag adds one more OR branch matching entries by their attachment type.
        if (this.includeSpells)
        {
            allFilter.Add(new AttachmentTypeGridEntryFilter(typeof(SpellEntryAttachment)));
        }
        if (this.includeMana)
        {
            allFilter.Add(new AttachmentTypeGridEntryFilter(typeof(ManaEntryAttachment)));
        }
        if (this.includeTokens)
        {
            allFilter.Add(new AttachmentTypeGridEntryFilter(typeof(TokenEntryAttachment)));
        }

        // The OR filter is its first member; the mana-type filter, when set, is added alongside
        // it.
        CompositeFilter<IGridEntry> allInclusiveFilter = new CompositeFilter<IGridEntry>();
        allInclusiveFilter.Add(allFilter);

        if (this.targetManaType != null)
        {
            allInclusiveFilter.Add(new ManaTypeGridEntryFilter(this.targetManaType));
        }

        // Decorators apply inside out: random selection, then filtering, then the cap of count;
        // count is also passed to CloneEntrySpellEffect.
        IGridEntrySelector selector = new MaximalAmountGridEntrySelectorDecorator(
            new FilteredGridEntrySelectorDecorator(
                new RandomGridEntrySelector(),
                allInclusiveFilter),
            this.count);

        return new SpellEffectSequence(
            new AudioSpellEffect(this.spawnAudio),
            new CloneEntrySpellEffect(source, selector, this.count));
    }
}
