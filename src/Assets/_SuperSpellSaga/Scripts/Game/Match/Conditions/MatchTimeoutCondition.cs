/*
 * A state condition that reports a draw timeout once the current tick reaches the game mode's
 * MatchPhaseDrawTick, and only when TimeOutEnabled is set. Both models are looked up from
 * GlobalContext on each call.
 */
using GameUtilities.StateMachines.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{
    public class MatchTimeoutCondition : IStateCondition
    {

        public MatchTimeoutCondition()
        {
        }

        public bool IsFullfilled()
        {
            IMatchStateModel matchStateModel = GlobalContext.GetModel<IMatchStateModel>();
            IMatchConfigurationModel matchConfigurationModel = GlobalContext.GetModel<IMatchConfigurationModel>();

            if (matchConfigurationModel.GameMode == null)
                return false;

            var gameModeMatchPhaseDrawTick = matchConfigurationModel.GameMode.MatchPhaseDrawTick;
            // A draw tick of zero or less disables the timeout. With a draw tick of 600, tick 599
            // gives false and tick 600 gives true.
            if ((bool)matchStateModel.TimeOutEnabled && (int)gameModeMatchPhaseDrawTick > 0)
            {
                return (int)matchStateModel.CurrentTick >= (int)gameModeMatchPhaseDrawTick;
            }

            return false;
        }
    }
}
