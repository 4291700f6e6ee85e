/*
 * Per-player charge bar modifier store; the explicit interface method only forwards to the base
 * GetModifier.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl
{
	public class ChargeBarModifierModel : AbstractModifierModel<ChargeBarModifier>, IChargeBarModifierModel, IModel
	{
		ObscuredInt IChargeBarModifierModel.GetModifier( SuperSpellPlayer player, ObscuredInt value )
		{
			return GetModifier( player, value );
		}
	}
}
