/*
 * Unity asset that builds a token effect applying a spell-power modifier to grid entries of one
 * mana type. GetEffect feeds an adjacency coordinate selector into a GridEntrySelector. It wraps
 * that in a decorator that keeps only entries passing a ManaTypeGridEntryFilter for
 * buffedManaType. The resulting selector goes to an EntryModifierTokenEffect, together with a
 * SpellPowerModifierGridEntryModifier that carries modifierId, a visualizer factory for
 * modifierVisualizer and buffMultiplier.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.EntrySelectors.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridHelpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.Modifiers;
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
    [CreateAssetMenu(fileName = "TokenEffect_BuffManaType", menuName = "SuperSpellSaga/Tokens/Effects/Buff Mana Type", order = 1)]
    public class BuffManaTypeTokenEffectDefinition : ATokenEffectDefinition
    {
        [SerializeField]
        private ManaDefinition buffedManaType = default(ManaDefinition);
        
        [SerializeField]
        private VisualizerComponent modifierVisualizer;

        /// <summary>
        /// The initializer runs when an instance is constructed, so a new asset starts with the
        /// current clock ticks cast to int, which keeps only the low 32 bits; a value saved in the
        /// asset replaces it on load.
        /// </summary>
        [SerializeField]
        private ObscuredInt modifierId = (ObscuredInt) (int) DateTime.Now.Ticks;

        /// <summary>
        /// Starts at 1 for new assets and reaches the modifier unchanged.
        /// </summary>
        [SerializeField]
        private ObscuredInt buffMultiplier = (ObscuredInt) 1;

        override public ITokenEffect GetEffect( )
        {
            // Each call builds new selector, filter and modifier objects, so effects made from
            // this asset share none of them, though all carry the same modifierId.
            IGridCoordinateSelector coordinateSelector = new AdjacentGridCoordinateSelector( );
            IGridEntrySelector gridEntrySelector = new FilteredGridEntrySelectorDecorator(
                new GridEntrySelector( coordinateSelector ),
                new ManaTypeGridEntryFilter( this.buffedManaType ) );
			
            return new EntryModifierTokenEffect(
                new SpellPowerModifierGridEntryModifier(
                    this.modifierId,
                    new PrefabVisualizerFactory( this.modifierVisualizer ),
                    this.buffMultiplier ),
                gridEntrySelector );
        }
    }
}
