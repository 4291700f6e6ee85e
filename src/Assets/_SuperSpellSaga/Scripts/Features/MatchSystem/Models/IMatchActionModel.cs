/*
 * Declares a read model of match actions, split into pending and scheduled sequences, plus a
 * current action-chain id for each player.
 */
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

using GameUtilities.Communication.Models.api;

using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
	public interface IMatchActionModel : IModel
	{
		IEnumerable<IAction> PendingActions 	{ get; }
		IEnumerable<IAction> ScheduledActions 	{ get; }

		ObscuredInt GetCurrentActionChainId(SuperSpellPlayer player);
	}
}
