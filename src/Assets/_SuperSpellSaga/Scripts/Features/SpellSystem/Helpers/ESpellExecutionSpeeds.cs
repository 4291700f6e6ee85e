/*
 * Slow is 30, Normal is 15 and Fast is 5, so a faster speed has a smaller number.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public enum ESpellExecutionSpeeds
	{
		Slow	= 30,
		Normal	= 15,
		Fast	= 5
	}
}
