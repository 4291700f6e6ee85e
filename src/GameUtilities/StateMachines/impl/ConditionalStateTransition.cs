using System.Collections.Generic;
using GameUtilities.StateMachines.api;

namespace GameUtilities.StateMachines.impl
{
    /// <summary>
    /// implements a conditional state transition. These conditions have to be defined by the client.
    /// Whenever all conditions are fulfilled, the requirements of the transition are fulfilled.
    /// </summary>
    public class ConditionalStateTransition : StateTransition
    {
        /// <summary>
        /// All conditions must hold; an empty list counts as fulfilled.
        /// </summary>
        public readonly IList<IStateCondition> Conditions;

        /// <summary>
        /// Creates a new conditional state transition without any conditions.
        /// </summary>
        public ConditionalStateTransition()
        {
            Conditions = new List<IStateCondition>();
        }

        /// <summary>
        /// Creates a new conditional state transition with the specified conditions.
        /// </summary>
        /// <param name="conditions">The conditions for the transition</param>
        public ConditionalStateTransition(params IStateCondition[] conditions) : this()
        {
            foreach (var condition in conditions)
            {
                Conditions.Add(condition);
            }
        }

        public override bool AreRequirementsFullfilled()
        {
            // Stops at the first unmet condition, so later conditions are not evaluated.
            foreach (var condition in Conditions)
            {
                if (!condition.IsFullfilled())
                {
                    return false;
                }
            }

            return true;
        }
    }
}
