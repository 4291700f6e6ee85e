/*
 * Record of a finished match: the winner, the loser, a draw flag and the game mode, all readonly
 * and set once in the constructor. MatchFinishedSignal and MatchWonSignal carry it to listeners.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs
{
    public class MatchResultVO
    {
        public readonly SuperSpellPlayer Winner;
        public readonly SuperSpellPlayer Loser;

        public readonly bool IsDraw;
        public readonly IGameMode GameMode;

        public MatchResultVO(SuperSpellPlayer winner, SuperSpellPlayer loser, bool isDraw, IGameMode gameMode)
        {
            IsDraw = isDraw;

            Winner = winner;
            Loser = loser;
            GameMode = gameMode;
        }
    }
}
