using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Meta.WinCountReward.Signals
{
	/// <summary>
	/// Sent when the backend has given the win count reward, with that reward.
	/// </summary>
	public class WinCountRewardCollectedSignal : Signal<Reward>
	{
	}
}
