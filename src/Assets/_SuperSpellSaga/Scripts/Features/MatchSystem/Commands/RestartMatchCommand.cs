/*
 * Restarts the match by asking scene management, through LoadSceneSignal, to load a scene chosen
 * from the configured game mode; no match state is reset in this command.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Commands
{
    public class RestartMatchCommand : ICommand
    {
        /// <summary>
        /// The offline connection mode sends the player back to matchmaking; any other mode reloads the game
        /// scene directly.
        /// </summary>
        public void Execute()
        {
            // The configuration model is read when the command runs, so the game mode in effect at
            // that moment decides the target scene.
            var configurationModel = GlobalContext.GetModel<IMatchConfigurationModel>();

            if(configurationModel.GameMode.ConnectionMode == EConnectionModes.Offline)
                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Matchmaking));
            else
                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Game));
        }
    }
}
