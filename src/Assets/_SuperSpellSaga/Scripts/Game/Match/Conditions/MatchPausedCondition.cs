/*
 * A state condition that returns false on every call, so it never reports a paused match.
 */
using GameUtilities.StateMachines.api;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{

    public class MatchPausedCondition : IStateCondition
    {
        public MatchPausedCondition()
        {
        }

        public bool IsFullfilled()
        {
            return false;
        }
    }
}
