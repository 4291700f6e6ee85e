/*
 * Gives the token's owner a heal effect modifier while the effect is attached. Attach dispatches
 * the global add signal with the owner and modifier; Detach dispatches the remove signal with the
 * same pair.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class HealEffectModifierTokenEffect : ATokenEffect
	{
		private readonly AHealEffectModifier modifier;

		public HealEffectModifierTokenEffect(AHealEffectModifier modifier)
		{
			this.modifier = modifier;
		}

		protected override void AttachTo(TokenEntryAttachment token)
		{
			GlobalContext.GetSignal<AddHealEffectModifierSignal>().Dispatch(token.Owner, modifier);
		}

		protected override void Detach()
		{
			// Sends the identical modifier instance given at construction, so the remove pairs
			// with the earlier add.
			GlobalContext.GetSignal<RemoveHealEffectModifierSignal>().Dispatch(token.Owner, modifier);
		}
	}
}
