/*
 * Declares the two idle-reward signals. One carries the definition to collect. The other carries
 * that definition plus the Reward that CollectIdleRewardCommand built from the backend result.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta
{
	public class CollectIdleRewardSignal : Signal<IdleRewardDefinition>
	{
		public CollectIdleRewardSignal()
		{
		}
	}

	public class IdleRewardCollectedSignal : Signal<IdleRewardDefinition, Reward>
	{
		public IdleRewardCollectedSignal()
		{
		}
	}
}
