/*
 * Measures how long the app stayed paused. Going to background stamps the realtime clock and
 * dispatches GameToBackgroundSignal; returning dispatches GameFromBackgroundSignal with the
 * elapsed seconds.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Common.Commands
{
    public class GameInBackgroundCommand : ICommand<bool>
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(GameInBackgroundCommand));

        private float backgroundStartTime;

        public void Execute(bool isPaused)
        {
            if(!isPaused)
            {
                // If no pause came before this call, backgroundStartTime is still 0, so the value
                // is the whole time since startup.
                var backgroundTime = Time.realtimeSinceStartup - backgroundStartTime;
                LOGGER.LogInfo("The App was {0} seconds in background!", backgroundTime);

                GlobalContext.GetSignal<GameFromBackgroundSignal>().Dispatch(backgroundTime);
            }
            else
            {
                backgroundStartTime = Time.realtimeSinceStartup;

                GlobalContext.GetSignal<GameToBackgroundSignal>().Dispatch();
            }
        }
    }
}
