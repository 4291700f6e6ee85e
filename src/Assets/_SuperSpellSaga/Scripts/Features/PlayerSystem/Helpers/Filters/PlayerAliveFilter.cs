using Collections.Filtering.api;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers.Filters
{
    /// <summary>
    ///     Default filter to locate all players that are still alive. Mostly used for checking whether a match has ended or
    ///     not.
    /// </summary>
    public class PlayerAliveFilter : IFilter<SuperSpellPlayer>
    {
        #region IFilter Members

        /// <see cref="IFilter{T}" />
        public bool Accepts(SuperSpellPlayer data)
        {
            // This relies only on the IsKilled flag, not on Hitpoints, so a player at 0 hit points
            // who has not been marked killed still counts as alive.
            return !data.IsKilled;
        }

        #endregion
    }
}
