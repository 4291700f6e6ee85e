/*
 * Normal is 0, which makes it the default, and None is 1.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public enum ETokenLifeTimes
	{
		None 	= 1,
		Normal 	= 0
	}
}
