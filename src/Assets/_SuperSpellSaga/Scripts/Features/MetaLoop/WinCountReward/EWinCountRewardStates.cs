/*
 * States of the win-count reward; an unset field defaults to Cooldown.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward
{
	public enum EWinCountRewardStates
	{
		Cooldown,
		Charging,
		Collectable
	}
}
