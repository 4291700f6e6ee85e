/*
 * Chains a clear stage and a spawn stage. ClearGridCoordinateSpellEffect is built from count,
 * destructionSource and manaType. Through OnSpellEffectSuccessfullSpellEffect,
 * GetSpawnManaSpellEffect then builds a SpawnManaCardSpellEffect that receives the coordinates
 * reported by the clear stage. The same count is given to both stages: with count 2, the clear and
 * the spawn are each built with 2.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnManaAtRandomCoordinate", menuName = "SuperSpellSaga/Spells/Effects/Spawn Mana At Random Coordinate", order = 1)]
    public class SpawnManaAtRandomCoordinateSpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Mana pool for the spawn stage. It is separate from manaType, which configures the clear
        /// stage.
        /// </summary>
        [SerializeField]
        private ManaDefinition[] spawnManaTypes;

        [SerializeField]
        private ManaDefinition manaType;

        /// <summary>
        /// Used only by the spawn stage; destructionSource serves the clear stage.
        /// </summary>
        [SerializeField]
        private ESpawnSources spawnSource;

        [SerializeField]
        private EDestructionSources destructionSource;

        [SerializeField]
        private ObscuredInt count = 1;

        public override ISpellEffect GetEffect()
        {
            OnSpellEffectSuccessfullSpellEffect replacementSpellEffect = new OnSpellEffectSuccessfullSpellEffect(new ClearGridCoordinateSpellEffect(count, destructionSource,
                                                                                                                                                   manaType),
                                                                                                                 GetSpawnManaSpellEffect);

            return replacementSpellEffect;
        }

        private ISpellEffect GetSpawnManaSpellEffect(ISpellEffectResult result)
        {
            // Casts result to ClearCoordinateSpellEffectResult to read its coordinates. The cast
            // throws InvalidCastException for any other result type, so this callback only fits
            // the clear effect built in GetEffect.
            return new SpawnManaCardSpellEffect(spawnManaTypes, count, spawnSource, ((impl.SpellEffectResults.ClearCoordinateSpellEffectResult)result).coordinates);
        }
    }
}
