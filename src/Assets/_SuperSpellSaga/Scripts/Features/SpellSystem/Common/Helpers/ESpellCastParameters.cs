/*
 * Cast parameter keys; BLOCKED is fixed at 1, so the default value 0 matches no member.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers
{
	public enum ESpellCastParameters
	{
		BLOCKED = 1
	}
}
