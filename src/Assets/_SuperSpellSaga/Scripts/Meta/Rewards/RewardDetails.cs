/*
 * Typed keys for Reward's detail map. Each RewardDetail wraps an integer id, so callers read and
 * write with a fixed type instead of a raw key. MapSlot uses 1 and MatchType uses 2; all details
 * share one dictionary, so new ids must differ from these.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Meta.Map;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
    public static class RewardDetails
    {
        public static readonly RewardDetail<MapSlot> MapSlot = new RewardDetail<MapSlot>(1);
        public static readonly RewardDetail<EMatchTypes> MatchType = new RewardDetail<EMatchTypes>(2);
    }

    public class RewardDetail<T>
    {
        private readonly int id;

        public RewardDetail( int id )
        {
            this.id = id;
        }

        public T Get( Reward reward )
        {
            return reward.GetDetail<T>( id );
        }

        public void Set( Reward reward, T detail )
        {
            reward.SetDetail( id, detail );
        }
    }
}
