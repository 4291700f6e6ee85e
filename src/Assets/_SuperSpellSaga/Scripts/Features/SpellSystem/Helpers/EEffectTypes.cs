/*
 * Kinds of effect; Damage is value 0, the default.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public enum EEffectTypes
	{
		Damage,
		Buff,
		Debuff,
		Shield,
		Defensive,
		Heal,
		StatusEffectGain,
	}
}
