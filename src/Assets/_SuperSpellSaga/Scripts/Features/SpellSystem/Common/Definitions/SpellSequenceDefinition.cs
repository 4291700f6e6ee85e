/*
 * Holds everything needed to play one spell sequence: ordered effect entries, cast visualizers for
 * local and non-local casters, and preload entries. The getters return the serialized lists and
 * references themselves. Callers therefore share, and can change, the asset's data.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [CreateAssetMenu(fileName = "SpellSequenceDefinition", menuName = "SuperSpellSaga/Spells/Spell Sequence", order = 1)]
    public class SpellSequenceDefinition : ScriptableObject
    {
        [SerializeField] private List<SpellEffectEntry> effectEntries;

        /// <summary>
        /// Two visualizers are kept so that local and non-local casts can be shown differently.
        /// </summary>
        [SerializeField] private CastEffectVisualizer castVisuals;
        [SerializeField] private CastEffectVisualizer nonLocalCastVisuals;

        [SerializeField] private List<PreloadEntry> preloads;

        /// <summary>
        /// Returns the same list instance on every call; adding to it changes the asset's sequence.
        /// </summary>
        public List<SpellEffectEntry> EffectEntries => effectEntries;

        public List<PreloadEntry> Preloads => preloads;

        public CastEffectVisualizer CastVisuals => castVisuals;

        public CastEffectVisualizer NonLocalCastVisuals => nonLocalCastVisuals;
    }
}
