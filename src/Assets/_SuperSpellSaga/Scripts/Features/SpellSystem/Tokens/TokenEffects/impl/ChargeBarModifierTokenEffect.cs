/*
 * Gives the token's owner a charge bar modifier for as long as the effect is attached.
 * Non-consumable tokens dispatch a global add signal on attach and the matching remove signal on
 * detach, both carrying the owner and one shared modifier. Consumable tokens do not dispatch on
 * attach. Instead they register a listener on the token's consumed signal and unregister it on
 * detach.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.TokenEffects.impl
{
	public class ChargeBarModifierTokenEffect : ATokenEffect
	{
		/// <summary>
		/// Built once in the constructor, so the add and remove dispatches always pass the same
		/// modifier instance for the same owner.
		/// </summary>
		private readonly ChargeBarModifier chargeBarModifier;

		public ChargeBarModifierTokenEffect(ObscuredInt chargeBarModifier)
		{
			this.chargeBarModifier = new ChargeBarModifier(chargeBarModifier);
		}

		protected override void AttachTo(TokenEntryAttachment tokenAttachment)
		{
			// do for no consumables
			if (!token.IsConsumable)
			{
				GlobalContext.GetSignal<AddChargeBarModifierSignal>().Dispatch(token.Owner, chargeBarModifier);
			}
			else
			{
				// For consumables the work waits for consumption, so attaching by itself sends no
				// add signal and detaching sends no remove signal.
				token.InteractionEventDispatcher.OnConsumedSignal.AddListener(OnConsumed);
			}
		}

		protected override void Detach()
		{
			// do for no consumables
			if (!token.IsConsumable)
			{
				GlobalContext.GetSignal<RemoveChargeBarModifierSignal>().Dispatch(token.Owner, chargeBarModifier);
			}
			else
			{
				token.InteractionEventDispatcher.OnConsumedSignal.RemoveListener(OnConsumed);
			}
		}

		private void OnConsumed(SpellCastVO castVo)
		{
			Debug.LogError("NOT IMPLEMENTED");
		}
	}
}
