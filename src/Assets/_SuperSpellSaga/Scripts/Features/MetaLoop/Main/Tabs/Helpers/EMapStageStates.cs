/*
 * State of a map stage; the default value 0 is Locked.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers
{
	public enum EMapStageStates
	{
		Locked,
		Active,
		Finished
	}
}
