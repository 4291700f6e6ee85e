/*
 * Declares a reward as a reward type and an integer amount.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

namespace Assets._SuperSpellSaga.Scripts.Meta.Rewards
{
	public interface IReward
	{
		ERewardType RewardType { get; }
		int Amount             { get; }
	}
}
