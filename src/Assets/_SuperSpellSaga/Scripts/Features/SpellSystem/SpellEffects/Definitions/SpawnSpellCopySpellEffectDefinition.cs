/*
 * Asset that forwards spell categories, a count and a spawn source to a new
 * SpawnSpellCopySpellEffect whenever GetEffect is called. The effect is returned unwrapped.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.EffectImpl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Definitions
{
    [CreateAssetMenu(fileName = "SpellEffect_SpawnSpellCopy", menuName = "SuperSpellSaga/Spells/Effects/Spawn spell copy", order = 1)]
    public class SpawnSpellCopySpellEffectDefinition : ASpellEffectDefinition
    {
        /// <summary>
        /// Passed unchanged to the effect; nothing here checks whether the array is empty.
        /// </summary>
        [SerializeField]
        private SpellCategoryDefinition[] categories;

        [SerializeField]
        private ObscuredInt count;

        /// <summary>
        /// Has no initializer, so new assets start at the ESpawnSources zero value rather than the
        /// Effect default used by SpawnSpellSpellEffectDefinition.
        /// </summary>
        [SerializeField]
        private ESpawnSources source;

        public override ISpellEffect GetEffect()
        {
            return new SpawnSpellCopySpellEffect(categories, count, source);
        }
    }
}
