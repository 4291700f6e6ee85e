/*
 * Trigger points for spell effects; values follow declaration order, from OnCast at 0 to OnBlocked
 * at 7.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public enum ESpellEffectTriggers
	{
		OnCast,
		OnHit,
        OnBlock,
        OnCancel,
        OnTimeOut,
        OnCastStart,
        OnNonDamageHit,
        OnBlocked
	}
}
