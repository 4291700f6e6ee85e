/*
 * Contract for passing a spell power value through a player's registered modifiers and getting the
 * adjusted power back.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api
{
	public interface ISpellPowerModifierModel : IModel
	{
		ObscuredInt GetModifier(SuperSpellPlayer player, ObscuredInt value);
	}
}
