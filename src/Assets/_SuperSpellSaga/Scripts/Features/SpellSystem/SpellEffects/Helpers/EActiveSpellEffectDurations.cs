/*
 * Duration kinds; None is set to 0 explicitly, so it is the default.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.SpellEffects.Helpers
{
	public enum EActiveSpellEffectDurations
	{
		None	= 0,
		Active	= 1,
		Block	= 2,
	}
}
