/*
 * Inverts the wrapped condition and asks it again on every check, so the result follows its
 * current state.
 */
using GameUtilities.StateMachines.api;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{
    public class NotCondition : IStateCondition

    {

        IStateCondition condition;

        public NotCondition(IStateCondition condition)
        {
            this.condition = condition;
        }

        public bool IsFullfilled()
        {
            return !this.condition.IsFullfilled();
        }
    }
}
