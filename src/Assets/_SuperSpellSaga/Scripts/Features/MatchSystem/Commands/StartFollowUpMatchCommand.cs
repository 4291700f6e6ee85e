/*
 * Begins a follow-up match by dispatching LoadSceneSignal with a scene chosen from the current
 * game mode's connection mode, the same decision RestartMatchCommand makes.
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
    public class StartFollowUpMatchCommand : ICommand
    {
        public void Execute()
        {
            // Only the game mode's ConnectionMode is consulted; the match result and player state
            // play no part in the choice.
            var configurationModel = GlobalContext.GetModel<IMatchConfigurationModel>();

            // Same routing as a restart: the offline connection mode goes through matchmaking, other modes
            // load the game scene.
            if(configurationModel.GameMode.ConnectionMode == EConnectionModes.Offline)
                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Matchmaking));
            else
                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.Game));
        }
    }
}
