/*
 * Declares a per-player lookup for heal effects that maps an input value to an ObscuredInt, with
 * the same shape as the other modifier models.
 */
using GameUtilities.Communication.Models.api;

using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Models.api
{
	public interface IHealEffectModifierModel : IModel
	{
		ObscuredInt GetModifier(SuperSpellPlayer player, ObscuredInt value);
	}
}
