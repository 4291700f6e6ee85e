/*
 * Unity asset that builds a spell effect which destroys up to count random grid entries and then
 * respawns them. GetEffect assembles a filter from the meta list, the enabled attachment kinds and
 * targetManaTypes. It applies that filter to a random entry selector, caps the result at count and
 * passes it to a DestroyGridEntriesSpellEffect. The destroy effect is wrapped so that a
 * RespawnSpellEffect aimed at the opponent is produced only after the destruction succeeds.
 */
using Collections.Filtering.impl;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Helpers.Filters;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.TargetSelection.TargetSelectors.impl;
using Assets.GameToolBox.Collections.Filtering;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_RespawnGridEntry", menuName = "SuperSpellSaga/Spells/Effects/Respawn grid entry", order = 1)]
    public class RespawnGridEntrySpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        public ObscuredInt count;

        [SerializeField]
        private ObscuredBool includeMana;
        
        [SerializeField]
        private ObscuredBool includeSpells;
        
        [SerializeField]
        private ObscuredBool includeTokens;
        
        /// <summary>
        /// Given to the destroy effect itself and not used for filtering; filtering relies on
        /// targetManaTypes.
        /// </summary>
        [SerializeField]
        public ManaDefinition manaType;

        [SerializeField]
        public List<EEffectMetaInformation> meta;

        [SerializeField]
        private ManaDefinition[] targetManaTypes;

        override public ISpellEffect GetEffect( )
        {
            // The OR filter gains one attachment-type check per enabled flag, so with spells and
            // mana enabled an entry passes if it holds either a spell or a mana attachment.
            OrFilter<IGridEntry> attachmentTypeFilter = new OrFilter<IGridEntry>( );
            if( this.includeSpells )
            {
                attachmentTypeFilter.Add( new AttachmentTypeGridEntryFilter( typeof( SpellEntryAttachment ) ) );
            }
            if( this.includeMana )
            {
                attachmentTypeFilter.Add( new AttachmentTypeGridEntryFilter( typeof( ManaEntryAttachment ) ) );
            }
            if( this.includeTokens )
            {
                attachmentTypeFilter.Add( new AttachmentTypeGridEntryFilter( typeof( TokenEntryAttachment ) ) );
            }
			
            // The composite combines the meta check, the attachment-kind OR filter and the
            // mana-type check, so an entry must satisfy all three to be selectable.
            CompositeFilter<IGridEntry> filter = new CompositeFilter<IGridEntry>( );
            filter.Add( new MetaInformationGridEntryFilter( this.meta ) );
            filter.Add( attachmentTypeFilter );
            filter.Add( new ManaTypeGridEntryFilter( this.targetManaTypes ) );

            // Filtering happens before the cap, so count limits how many matching entries are
            // returned, not how many random entries are examined.
            IGridEntrySelector selector = new MaximalAmountGridEntrySelectorDecorator(
                new FilteredGridEntrySelectorDecorator( new RandomGridEntrySelector( ), filter ),
                this.count );

            DestroyGridEntriesSpellEffect destroyGridEntriesSpellEffect = new DestroyGridEntriesSpellEffect(
                selector,
                this.manaType,
                EDestructionSources.Cast );
			
            // The lambda ignores its result argument and passes the same
            // destroyGridEntriesSpellEffect instance into RespawnSpellEffect, so the respawn works
            // with the very destroy effect that just ran.
            return new OnSpellEffectSuccessfullSpellEffect(
                destroyGridEntriesSpellEffect,
                result => new RespawnSpellEffect(
                    destroyGridEntriesSpellEffect,
                    new OpponentTargetSelector( ) ) );
        }
    }
}
