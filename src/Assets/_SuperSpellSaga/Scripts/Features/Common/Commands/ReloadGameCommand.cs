/*
 * Restarts the game by stopping all sound and loading the loading screen scene. The float overload
 * does this only after a long enough background stay, and drops a live Photon connection first.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Commands
{
    public class ReloadGameCommand : ICommand, ICommand<float>
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ReloadGameCommand));
        /// <summary>
        /// Compared in seconds against the measured background time; because the check is &gt;=,
        /// exactly 600 reloads while 599.9 does not.
        /// </summary>
        public const float MAX_BACKGROUND_TIME = 600;

        public void Execute()
        {
            LOGGER.LogInfo("Reloading the Game!");

            GlobalContext.GetSignal<StopAllSoundSignal>().Dispatch();

            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Scenes.LoadingScreen));
        }

        public void Execute(float backgroundTime)
        {
            // At the threshold the reload runs whether or not Photon was connected; shorter stays
            // return with no effect.
            if(backgroundTime >= MAX_BACKGROUND_TIME)
            {
                //force Photon disconnect on reload if game was in background for > 10mins
                if(PhotonNetwork.connected)
                {
                    LOGGER.LogInfo("Disconnecting Photon!");
                    PhotonNetwork.Disconnect();
                }

                Execute();
            }
        }
    }
}
