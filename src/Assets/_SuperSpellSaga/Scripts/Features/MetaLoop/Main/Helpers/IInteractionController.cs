/*
 * Declares a setter and a query for a single interactable flag.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers
{
	public interface IInteractionController
	{
		void SetInteractable(bool isInteractable);
		bool IsInteractable();
	}
}
