/*
 * Stores the game mode delivered by the configure-match signal on the match configuration model,
 * replacing any earlier value.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using GameUtilities.Communication.Commands.api;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Commands
{
	public class ConfigureMatchCommand : ICommand<IGameMode>
	{
		private readonly MatchConfigurationModel model;

		public ConfigureMatchCommand (MatchConfigurationModel model)
		{
			this.model = model;
		}

		public void Execute (IGameMode gameMode)
		{
			model.GameMode = gameMode;
		}
	}
}
