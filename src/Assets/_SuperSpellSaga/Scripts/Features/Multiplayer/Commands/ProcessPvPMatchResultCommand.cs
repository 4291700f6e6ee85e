/*
 * Records a ranking result for the local player: a local winner counts as a victory, otherwise a
 * local loser as a defeat; if neither side is local or both are null, nothing is recorded.
 */
using GameUtilities.Communication.Commands.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands
{
    public class ProcessPvPMatchResultCommand : ICommand<MatchResultVO>
    {
        public ProcessPvPMatchResultCommand()
        {
        }

        public void Execute(MatchResultVO result)
        {
            if (result.Winner != null && result.Winner.IsLocalPlayer)
            {
                RankingTools.ProcessVictory();
            }
            else if (result.Loser != null && result.Loser.IsLocalPlayer)
            {
                RankingTools.ProcessDefeat();
            }
        }
    }
}
