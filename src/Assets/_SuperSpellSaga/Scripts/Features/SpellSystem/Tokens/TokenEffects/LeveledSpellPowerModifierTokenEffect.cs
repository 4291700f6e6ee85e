/*
 * Adds a spell power modifier to the token itself, scaled by the token's level. On attach,
 * SpellDefinition.GetCalculatedPower combines the token level with the fixed base value. The
 * result is wrapped in a FixedSpellPowerModifier and appended to the token's own modifier list.
 * Detach removes that same instance.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects
{
    public class LeveledSpellPowerModifierTokenEffect : ATokenEffect
    {
        private readonly ObscuredInt fixedModifier;
        /// <summary>
        /// Holds the exact instance added on attach, so Detach removes that modifier by reference
        /// and leaves any other modifier on the token alone.
        /// </summary>
        private ISpellPowerModifier modifier;

        public LeveledSpellPowerModifierTokenEffect(ObscuredInt fixedModifier)
        {
            this.fixedModifier = fixedModifier;
        }

        protected override void AttachTo(TokenEntryAttachment token)
        {
            // The level is applied once, at attach time; a later change to TokenLevel does not
            // change a modifier that is already attached.
            ObscuredInt calculatedModifier = SpellDefinition.GetCalculatedPower(token.TokenLevel, fixedModifier);
            modifier = new FixedSpellPowerModifier(calculatedModifier);
            token.SpellPowerModifier.Modifiers.Add(modifier);
        }

        protected override void Detach()
        {
            token.SpellPowerModifier.Modifiers.Remove(modifier);
        }
    }
}
