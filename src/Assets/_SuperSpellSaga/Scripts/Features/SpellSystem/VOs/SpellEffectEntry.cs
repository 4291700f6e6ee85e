/*
 * Holds one step of a spell sequence: when it fires, which effect it runs and how targets are
 * picked. All three values are serialized references set in the asset.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers;
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
    [Serializable]
    public class SpellEffectEntry
    {
        public ESpellEffectTriggers Trigger => trigger;

        /// <summary>
        /// Asks the effect definition again on every call; nothing is cached here, so what is
        /// returned depends on that definition.
        /// </summary>
        public ISpellEffect GetEffect()
        {
            return effectDefinition.GetEffect();
        }

        /// <summary>
        /// Returns the serialized selector definition typed through its ISpellTargetSelector
        /// interface.
        /// </summary>
        public ISpellTargetSelector TargetSelector => targetSelector;

        [SerializeField]
        private ESpellEffectTriggers trigger;

        [SerializeField]
        private ASpellEffectDefinition effectDefinition;

        [SerializeField]
        private ASpellTargetSelectorDefinition targetSelector;


    }

}
