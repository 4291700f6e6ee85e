/*
 * Declares a per-player lookup for the charge bar that maps an input value to an ObscuredInt, with
 * the same shape as the other modifier models.
 */
using GameUtilities.Communication.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api
{
	public interface IChargeBarModifierModel : IModel
	{
		ObscuredInt GetModifier(SuperSpellPlayer player, ObscuredInt value);
	}
}
