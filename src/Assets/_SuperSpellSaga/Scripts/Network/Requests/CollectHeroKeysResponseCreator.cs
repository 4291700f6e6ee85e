// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "shop/collectherokeys".
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// The free hero keys: the kept player's active hero gets the keys of the area's free hero keys
    /// package's reward, its values added up as the shop's pack shows them, and the package's
    /// cooldown starts, the reward's duration; the answer is the player.
    /// </summary>
    public class CollectHeroKeysResponseCreator : AUserResponseCreator<object>
    {
        public CollectHeroKeysResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            RewardDefinition reward = GetArea(user).FreeHeroKeysPackage.Reward;
            user.nextHeroKeysTimeLeft = reward.DurationInSeconds;
            reward.RewardList.ForEach(pair => NetworkParser.GetActiveHero(user.heroList).keys += (int)pair.MinValue);
            return user;
        }
    }
}
