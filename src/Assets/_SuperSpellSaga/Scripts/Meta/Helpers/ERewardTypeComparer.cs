/*
 * Equality comparer for ERewardType, the counterpart of EConditionTypeComparer. Instance can be
 * shared since it holds no state. Equality is plain enum equality, and the hash is the value cast
 * to int.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using UnityEngine.Assertions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Helpers
{
    public class ERewardTypeComparer : IEqualityComparer<ERewardType>
    {
        public static readonly ERewardTypeComparer Instance = new ERewardTypeComparer();

        public ERewardTypeComparer()
        {
        }

        public bool Equals(ERewardType x, ERewardType y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(ERewardType obj)
        {
            return (int) obj;
        }
    }
}
