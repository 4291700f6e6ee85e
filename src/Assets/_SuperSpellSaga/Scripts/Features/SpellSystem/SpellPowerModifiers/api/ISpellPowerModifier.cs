/*
 * Declares a modifier of a chain's spell power at two steps: per spell, and for the total. The
 * total step also receives the total before any modification.
 */
using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellPowerModifiers.api
{
    public interface ISpellPowerModifier
	{
		ObscuredInt ModifySpellPower(ISpellChain spellChain, ObscuredInt spellPower);
		ObscuredInt ModifyTotalSpellPower(ISpellChain spellChain, ObscuredInt totalSpellPower, ObscuredInt unmodifiedTotalSpellPower);
	}
}
