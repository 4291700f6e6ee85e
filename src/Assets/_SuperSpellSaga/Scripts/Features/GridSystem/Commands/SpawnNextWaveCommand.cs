/*
 * Builds one wave for each player from the shared wave index and that player's card count, gets
 * that player's provider to produce entries, and dispatches a spawn signal per entry. It then
 * advances the index and announces that the wave is complete.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Commands
{
	public class SpawnNextWaveCommand : ICommand
	{
		private readonly GridWaveModel model;

		public SpawnNextWaveCommand(GridWaveModel model)
		{
			this.model = model;
		}

		public void Execute()
		{
			var playerModel = GlobalContext.GetModel<IPlayerModel>();
			foreach (var player in playerModel.GetPlayers())
			{
				// Card counts and providers are both looked up by PlayerId.
				var gridVO = GridWaveVO.Create(player, model.WaveIndex, model.WaveCardCounts[player.PlayerId]);
				var provider = model.WaveProviders[player.PlayerId];
				var entries = provider.GetWaveCards(gridVO);
				foreach (var entry in entries)
				{
					GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(entry);
				}
			}
			// Incremented only after the loop, so every player in this wave sees the same index.
			model.WaveIndex++;
			// Fires once, after every entry for every player has been dispatched.
			GlobalContext.GetSignal<CardWaveSpawnedSignal>().Dispatch();
		}
	}
}
