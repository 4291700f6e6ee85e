/*
 * Predicts the turn on which a player's next spell can be cast, by adding the number of spells in
 * that player's queue to the current match turn. For example, turn 7 with 2 queued spells gives 9.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services
{
	public class MatchCastService : IService
	{
		private readonly MatchCastModel model;

		public MatchCastService(MatchCastModel model)
		{
			this.model = model;
		}

		public int GetNextAvailableCastTurn(SuperSpellPlayer player)
		{
			ObscuredInt currentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
			var playerSpellQueue = model.GetSpellQueue(player);
			return currentTurn + playerSpellQueue.SpellsInQueue;
		}
	}
}
