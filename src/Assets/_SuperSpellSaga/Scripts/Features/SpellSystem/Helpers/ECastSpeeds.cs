/*
 * Instant is 2 and Normal is 3, so the default value 0 matches no member.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public enum ECastSpeeds
	{
		Instant = 2,
		Normal = 3
	}
}
