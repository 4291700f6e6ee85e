/*
 * Declares the input model: whether input is allowed and whether it is running, the spell chain
 * rule set that judges chains, and a lookup of each player's input state.
 */
using GameUtilities.Communication.Models.api;

using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
	public interface IMatchPlayerInputModel : IModel
	{
		ObscuredBool InputAllowed { get; }
		ObscuredBool IsInputRunning { get; }

        ISpellChainRuleSet SpellChainRuleSet { get; }

        IPlayerInputState GetPlayerInputState(SuperSpellPlayer player);
    }
}
