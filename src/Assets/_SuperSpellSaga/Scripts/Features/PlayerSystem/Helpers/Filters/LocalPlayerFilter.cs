/*
 * Filters SuperSpellPlayer instances by their IsLocalPlayer flag. The mode passed to the
 * constructor decides whether only local players, only non-local players, or every player is
 * accepted.
 */
using Collections.Filtering.api;
using JetBrains.Annotations;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers.Filters
{

    public class LocalPlayerFilter : IFilter<SuperSpellPlayer>
    {

        public enum EFilters
        {
            OnlyLocal,
            OnlyNonLocal,
            All
        }

        public EFilters Filter = EFilters.All;

        public LocalPlayerFilter([NotNull] EFilters filter)
        {
            Filter = filter;
        }

        #region IFilter Members
        public bool Accepts(SuperSpellPlayer data)
        {
            switch (Filter)
            {
                case EFilters.OnlyLocal: return data.IsLocalPlayer;
                case EFilters.OnlyNonLocal: return !data.IsLocalPlayer;
                // All, and any other enum value, accepts every player without reading the player.
                default: return true;
            }
        }
        #endregion
    }

}
