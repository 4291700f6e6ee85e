/*
 * Bot is -1 and Human is 1, so an unset value of 0 matches neither member.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers
{
	public enum EPlayerTypes
	{
		Bot = -1,
		Human = 1
	}
}
