/*
 * A state condition that holds while at least neededAliveCount players in the player model are not
 * killed. Each call recounts from GetPlayers, so the result follows the current kill state.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using GameUtilities.StateMachines.api;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{

    public class EnoughParticipantsAliveCondition : IStateCondition
    {

        readonly IPlayerModel playerModel;
        /// <summary>
        /// The initializer value 2 is always replaced, because the only constructor assigns the
        /// argument.
        /// </summary>
        readonly int neededAliveCount = 2;

        public EnoughParticipantsAliveCondition(IPlayerModel playerModel, int neededAliveCount)
        {
            this.playerModel = playerModel;
            this.neededAliveCount = neededAliveCount;
        }

        public bool IsFullfilled()
        {
            int aliveCount = 0;
            var list = playerModel.GetPlayers();
            foreach (var player in list)
            {
                if ( player.IsKilled )
                    continue;

                aliveCount++;
            }

            return aliveCount >= this.neededAliveCount;
        }
    }
}
