/*
 * Declares a view that is bound to one SuperSpellPlayer through SetPlayer.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI
{
	public interface IPlayerView
	{
		void SetPlayer(SuperSpellPlayer player);
	}
}
