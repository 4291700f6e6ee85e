/*
 * Passes when any given condition passes. It checks them in order, stops at the first that holds,
 * and returns false when no conditions are given.
 */
using GameUtilities.StateMachines.api;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{
    public class OrCondition : IStateCondition
    {

        readonly IStateCondition[] conditions;

        public OrCondition(params IStateCondition[] conditions)
        {
            this.conditions = conditions;
        }

        public bool IsFullfilled()
        {
            foreach (var condition in this.conditions)
            {
                if (condition.IsFullfilled())
                    return true;
            }

            return false;
        }
    }
}
