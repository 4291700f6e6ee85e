/*
 * Unity asset that builds a token effect applying a DisableGridEntryModifier to grid entries of
 * one mana type. GetEffect turns adjacency coordinates into grid entries and keeps only those that
 * pass a ManaTypeGridEntryFilter for disabledManaType. The resulting selector goes to an
 * EntryModifierTokenEffect, and the modifier receives modifierId plus a visualizer factory for
 * modifierVisualizer.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridHelpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [CreateAssetMenu(fileName = "TokenEffect_DisableManaType", menuName = "SuperSpellSaga/Tokens/Effects/Disable Mana Type", order = 1)]
    public class DisableManaTypeTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ManaDefinition disabledManaType = default(ManaDefinition);
		
        [SerializeField]
        private VisualizerComponent modifierVisualizer;
		
        /// <summary>
        /// The initializer runs on construction, giving a new asset the current clock ticks
        /// truncated to their low 32 bits; a value saved in the asset replaces it on load.
        /// </summary>
        [SerializeField]
        private ObscuredInt modifierId = (ObscuredInt) ( int ) DateTime.Now.Ticks;
		
        override public ITokenEffect GetEffect( )
        {
            // Every call creates new selector, filter and modifier objects, while all effects from
            // this asset carry the same modifierId.
            IGridCoordinateSelector coordinateSelector = new AdjacentGridCoordinateSelector( );
            IGridEntrySelector gridEntrySelector = new FilteredGridEntrySelectorDecorator(
                new GridEntrySelector( coordinateSelector ),
                new ManaTypeGridEntryFilter( this.disabledManaType ) );
			
            return new EntryModifierTokenEffect( 
                new DisableGridEntryModifier( this.modifierId, new PrefabVisualizerFactory(this.modifierVisualizer) ), 
                gridEntrySelector );
        }
    }
}
