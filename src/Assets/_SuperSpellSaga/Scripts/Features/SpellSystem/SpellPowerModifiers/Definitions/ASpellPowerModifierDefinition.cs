/*
 * Base for Unity assets that each produce an ISpellPowerModifier; each subclass decides what
 * GetModifier builds.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.Definitions
{
    public abstract class ASpellPowerModifierDefinition : ScriptableObject
    {
        public abstract ISpellPowerModifier GetModifier();
    }
}
