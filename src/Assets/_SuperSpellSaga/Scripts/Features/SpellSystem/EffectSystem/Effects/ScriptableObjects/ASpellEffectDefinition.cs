/*
 * Abstract ScriptableObject base for spell effect assets; subclasses override GetEffect to build
 * an ISpellEffect from their serialized settings.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Effects.ScriptableObjects
{
    public abstract class ASpellEffectDefinition : ScriptableObject
    {
        public abstract ISpellEffect GetEffect();
    }
}
