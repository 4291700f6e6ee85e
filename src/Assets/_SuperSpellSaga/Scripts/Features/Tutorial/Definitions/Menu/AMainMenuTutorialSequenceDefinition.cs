/*
 * Adds a start check that every main menu tutorial sequence must implement.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu
{
	public abstract class AMainMenuTutorialSequenceDefinition : ATutorialSequenceDefinition
	{
		public abstract bool IsReadyToStart ();
	}
}
