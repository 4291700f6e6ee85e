/*
 * Direction an effect applies in; All is the last value, 2.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public enum EEffectDirections
	{
		Incoming,
		Outgoing,
		All
	}
}
