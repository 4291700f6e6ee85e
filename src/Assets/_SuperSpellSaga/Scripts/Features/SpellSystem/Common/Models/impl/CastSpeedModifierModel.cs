/*
 * Per-player cast speed modifier store; the explicit interface method only forwards to the base
 * GetModifier.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.CastSpeedModifier;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.impl
{
	public class CastSpeedModifierModel : AbstractModifierModel<CastSpeedModifier>, ICastSpeedModifierModel, IModel
	{
		ObscuredInt ICastSpeedModifierModel.GetModifier(SuperSpellPlayer player, ObscuredInt value)
		{
			return GetModifier( player, value );
		}
	}
}
