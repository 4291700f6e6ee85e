/*
 * Provides one shared instance that orders players by PlayerId, but treats players as equal and
 * hashes them by MatchPlayerId. Sorting and hash-based lookups therefore use different keys.
 */
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers
{

    public class SuperSpellPlayerComparer : IComparer<SuperSpellPlayer>, IEqualityComparer<SuperSpellPlayer>
    {
        public static readonly SuperSpellPlayerComparer Instance = new SuperSpellPlayerComparer();

        private SuperSpellPlayerComparer()
        {
            
        }

        public int Compare(SuperSpellPlayer x, SuperSpellPlayer y)
        {
            return x.PlayerId.CompareTo(y.PlayerId);
        }

        public bool Equals(SuperSpellPlayer x, SuperSpellPlayer y)
        {
            return x.MatchPlayerId == y.MatchPlayerId;
        }

        public int GetHashCode(SuperSpellPlayer obj)
        {
            return obj.MatchPlayerId;
        }

    }
}
