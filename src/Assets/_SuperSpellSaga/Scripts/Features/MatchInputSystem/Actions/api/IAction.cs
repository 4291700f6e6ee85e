/*
 * Contract for a player's match action, holding its owner, action chain id, creation tick and
 * execution turn, with visualize, execute and cancel operations.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api {
	public interface IAction {
		ObscuredBool FinishesActionChain { get; }
		ObscuredInt ActionChainId { get; }
		SuperSpellPlayer Owner { get; }
		ObscuredInt CreationTick { get; }
		ObscuredInt ExecutionTurn { get; }

		ObscuredBool Visualize();
		ObscuredBool Execute();
		void Cancel();
	}
}
