/*
 * Applies an ObscuredInt modifier to the owner's spell power through global signals. Attach
 * dispatches the add signal before the base attach step. Detach dispatches the remove signal with
 * the same modifier before the base detach step.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.ModifierAPI.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class ModifySpellPowerTokenEffect : ATokenEffect
	{
		/// <summary>
		/// Shared by the add and remove dispatches, so they refer to one modifier.
		/// </summary>
		private readonly IModifier<ObscuredInt> modifier;

		public ModifySpellPowerTokenEffect(IModifier<ObscuredInt> modifier)
		{
			this.modifier = modifier;
		}

		protected override void AttachTo(TokenEntryAttachment token)
		{
			GlobalContext.GetSignal<AddSpellPowerModifierSignal>().Dispatch(token.Owner, modifier);
			base.AttachTo(token);
		}

		protected override void Detach()
		{
			GlobalContext.GetSignal<RemoveSpellPowerModifierSignal>().Dispatch(token.Owner, modifier);
			base.Detach();
		}
	}
}
