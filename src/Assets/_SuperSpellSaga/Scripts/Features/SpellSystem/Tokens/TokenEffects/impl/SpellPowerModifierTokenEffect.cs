/*
 * Adds a ready-made spell power modifier to the token's own modifier list on attach and removes it
 * on detach. Unlike the leveled variant, its value does not depend on the token's level.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
    public class SpellPowerModifierTokenEffect : ATokenEffect
    {
        /// <summary>
        /// The same instance is added and removed, so removal finds it by reference.
        /// </summary>
        private readonly ISpellPowerModifier spellPowerModifier;

        public SpellPowerModifierTokenEffect(ISpellPowerModifier spellPowerModifier)
        {
            this.spellPowerModifier = spellPowerModifier;
        }

        protected override void AttachTo(TokenEntryAttachment token)
        {
            token.SpellPowerModifier.Modifiers.Add(spellPowerModifier);
        }

        protected override void Detach()
        {
            token.SpellPowerModifier.Modifiers.Remove(spellPowerModifier);
        }
    }
}
