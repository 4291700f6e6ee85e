/*
 * Lifecycle state of a view; NotInitialized is 0, the default.
 */
namespace Assets._SuperSpellSaga.Scripts.UISystem.Helpers
{
	public enum EViewStates
	{
		NotInitialized,
		Initialized,
		Destroyed
	}
}
