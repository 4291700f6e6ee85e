// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "shop/collectherokeys".
using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// The free hero keys: the kept player's active hero gets its full set of keys, as a level-up
    /// gives, and the answer is the player.
    /// </summary>
    public class CollectHeroKeysResponseCreator : AUserResponseCreator<object>
    {
        /// <summary>
        /// The keys a hero holds at most, as the hero views show them.
        /// </summary>
        private const int FULL_KEYS = 5;

        public CollectHeroKeysResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            NetworkParser.GetActiveHero(user.heroList).keys = FULL_KEYS;
            return user;
        }
    }
}
