/*
 * A set of IReward entries grouped under one condition type, with query helpers and a
 * key-to-object detail map that RewardDetail reads and writes. The map is created on the first
 * write, and reads before that return default values.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public class Reward
    {
        public readonly EConditionType ConditionType;
        public List<IReward> Rewards;

        private Dictionary<int,object> details;

        public Reward( EConditionType conditionType )
        {
            ConditionType = conditionType;
            Rewards       = new List<IReward>();
        }

        public Reward( EConditionType conditionType, List<IReward> rewards )
        {
            ConditionType = conditionType;
            // Stores the caller's list reference, so later changes to that list are visible here.
            Rewards       = rewards;
        }

        /// <summary>
        /// Adds up Amount over every entry of the given type. For example, SOFT_CURRENCY entries
        /// worth 50 and 25 give 75; no match gives 0.
        /// </summary>
        public int GetRewardAmount( ERewardType rewardType )
        {
            int amount = 0;
            foreach( var reward in Rewards )
            {
                if( reward.RewardType == rewardType )
                {
                    amount += reward.Amount;
                }
            }

            return amount;
        }

        /// <summary>
        /// Only the first entry of the type is considered. It returns null when no entry matches or
        /// when that first match is not a T.
        /// </summary>
        public T GetReward<T>( ERewardType rewardType ) where T : class,IReward
        {
            var reward = Rewards.Find( rewardEntry => rewardEntry.RewardType == rewardType );
            return reward as T;
        }

        /// <summary>
        /// Adds to the caller's container without clearing it, filtering only by runtime type.
        /// </summary>
        public void GetRewards<T>( List<T> container ) where T:class,IReward
        {
            foreach (var reward in Rewards)
            {
                var casted = reward as T;
                if (casted != null)
                {
                    container.Add(reward as T);
                }
            }
        }

        /// <summary>
        /// Needs both the type field and the runtime type to match before an entry is added.
        /// </summary>
        public void GetRewards<T>( ERewardType rewardType, List<T> container ) where T : class, IReward
        {
            foreach (var reward in Rewards)
            {
                if (reward.RewardType == rewardType)
                {
                    var casted = reward as T;
                    if (casted != null)
                    {
                        container.Add(reward as T);
                    }
                }
            }
        }

        public bool HasReward( ERewardType rewardType )
        {
            // Based on the summed amount, so entries whose values add up to 0 or less count as
            // absent.
            return GetRewardAmount( rewardType ) > 0;
        }

        public void SetDetail( int key, object data )
        {
            if( details == null )
            {
                details = new Dictionary<int, object>();
            }
            // Writing the same key again replaces the earlier value.
            details[key] = data;
        }

        /// <summary>
        /// Returns default(T) when the key is missing or holds another type, so a stored 0 or null
        /// looks the same as a missing value; use TryGetDetail to tell them apart.
        /// </summary>
        public T GetDetail<T>( int key )
        {
            object foundValue;
            if( details != null && details.TryGetValue(key, out foundValue) && foundValue is T )
            {
                return (T)foundValue;
            }

            return default( T );
        }

        public bool TryGetDetail<T>( int key, out T data )
        {
            object foundValue;
            if( details != null && details.TryGetValue( key, out foundValue ) && foundValue is T )
            {
                data = (T)foundValue;
                return true;
            }

            data = default( T );
            return false;
        }
    }
}
