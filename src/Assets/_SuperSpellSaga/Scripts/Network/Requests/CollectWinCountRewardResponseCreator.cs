// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "reward/collectwincountreward".
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Grants the kept player the area's win-count reward once the game's rule says it can be
    /// collected (its cooldown passed and enough wins), and starts its count and cooldown again.
    /// A reward not collectable yet is refused with a BackendException.
    /// </summary>
    public class CollectWinCountRewardResponseCreator : AUserResponseCreator<object>
    {
        public CollectWinCountRewardResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            if (WinCountRewardHelper.GetState(user.winCountRewardTimePassed, user.winCountRewardVictoryCount) != EWinCountRewardStates.Collectable)
            {
                throw new BackendException("The win-count reward is not collectable yet", EBackendErrorCode.Error);
            }

            user.winCountRewardTimePassed = 0;
            user.winCountRewardVictoryCount = 0;
            return GrantRewards(user, GetArea(user).GetRewards(EConditionType.WIN_COUNT_REWARD)[0]);
        }
    }
}
