// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "reward/collectidlereward".
namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Grants the kept player the reward of the area's idle reward package and starts its cooldown,
    /// the reward's duration.
    /// </summary>
    public class CollectIdleRewardResponseCreator : AUserResponseCreator<object>
    {
        public CollectIdleRewardResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            user.nextIdleRewardTimeLeft = GetArea(user).IdleRewardPackage.Reward.DurationInSeconds;
            return GrantRewards(user, GetArea(user).IdleRewardPackage.Reward);
        }
    }
}
