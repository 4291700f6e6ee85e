/*
 * Asset that yields a mana-spawning effect. GetEffect wraps one SpawnManaCardSpellEffect,
 * configured with the serialized mana definitions, count and spawn source, in a new
 * SpellEffectSequence.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnMana", menuName = "SuperSpellSaga/Spells/Effects/Spawn mana", order = 1)]
    public class SpawnManaCardSpellEffectDefinition : ASpellEffectDefinition
    {
        [SerializeField]
        private ManaDefinition[] manaDefinitions;

        [SerializeField]
        private ObscuredInt count;

        /// <summary>
        /// Has no initializer, so a new asset starts at the ESpawnSources zero value.
        /// </summary>
        [SerializeField]
        private ESpawnSources spawnSource;

        public override ISpellEffect GetEffect()
        {
            // Uses the three-argument SpawnManaCardSpellEffect constructor with no coordinates.
            // SpawnManaAtRandomCoordinateSpellEffectDefinition instead passes coordinates taken
            // from a clear step.
            return new SpellEffectSequence(new SpawnManaCardSpellEffect(manaDefinitions, count, spawnSource));
        }
    }
}
