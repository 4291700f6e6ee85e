// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "reward/collectfriendbonus".
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Grants the kept player the friend bonus of the highest tier of the area that the player's
    /// friend bonus score reaches, starts the score again from 0 and starts the bonus's cooldown,
    /// the tier's duration. A score below every tier is refused with a BackendException.
    /// </summary>
    public class CollectFriendBonusResponseCreator : AUserResponseCreator<object>
    {
        public CollectFriendBonusResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            RewardDefinition bonus = null;
            foreach (RewardDefinition tier in GetArea(user).GetRewards(EConditionType.FRIENDBONUS_REWARD))
            {
                if (tier.FriendBonusDetails.MinScore <= user.publicProfile.friendBonusScore
                    && (bonus == null || bonus.FriendBonusDetails.MinScore < tier.FriendBonusDetails.MinScore))
                {
                    bonus = tier;
                }
            }

            if (bonus == null)
            {
                throw new BackendException("No friend bonus for a score of " + user.publicProfile.friendBonusScore, EBackendErrorCode.Error);
            }

            user.publicProfile.friendBonusScore = 0;
            user.publicProfile.friendBonusTimeLeft = bonus.DurationInSeconds;
            return GrantRewards(user, bonus);
        }
    }
}
