/*
 * Source of dealt damage; Spell is value 0, the default.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.DamageSystem.Helpers
{
	public enum EDamageSourceTypes
	{
		Spell,
		Token,
		Cheat
	}
}
