/*
 * Declares the abstract asset type whose subclasses each turn one spell entry attachment into a
 * spell power modifier through GetModifier.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    public abstract class ASpellPowerModifierDefinition : ADefinition
    {
        public abstract ISpellPowerModifier GetModifier(SpellEntryAttachment spellEntryAttachment);
    }

    
}
