/*
 * Equality comparer for EConditionType, exposed as a shared Instance that holds no state. Equality
 * is plain enum equality, and the hash is the enum's value cast to int.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Helpers
{
    public class EConditionTypeComparer : IEqualityComparer<EConditionType>
    {
        public static readonly EConditionTypeComparer Instance = new EConditionTypeComparer();

        public EConditionTypeComparer()
        {
        }

        public bool Equals(EConditionType x, EConditionType y)
        {
            return x.Equals(y);
        }

        public int GetHashCode(EConditionType obj)
        {
            return (int) obj;
        }
    }
}
