/*
 * Rebuilds the per-player random generators stored in MatchRandomizeModel. It clears the
 * dictionary, then seeds a fresh RandomGenerator from each current player's Seed, so each sequence
 * restarts from its seed.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Commands
{
	public class SetupMatchRandomizersCommand : ICommand
	{
		private readonly MatchRandomizeModel model;

		public SetupMatchRandomizersCommand(MatchRandomizeModel model)
		{
			this.model = model;
		}

		public void Execute()
		{
			IPlayerModel playersModel = GlobalContext.GetModel<IPlayerModel>();
			// Clearing first also keeps Dictionary.Add from throwing on a player already present
			// under SuperSpellPlayerComparer.
			model.PlayerRandomizers.Clear();
			foreach (SuperSpellPlayer player in playersModel.GetPlayers())
			{
				model.PlayerRandomizers.Add(player, new RandomGenerator(player.Seed));
			}
		}
	}
}
