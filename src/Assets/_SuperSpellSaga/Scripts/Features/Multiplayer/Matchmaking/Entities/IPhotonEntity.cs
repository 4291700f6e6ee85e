/*
 * Declares an object that reads its state from a Photon property Hashtable and writes its state
 * into one.
 */
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities
{
	public interface IPhotonEntity
	{
		void UpdateProperties(Hashtable properties);
		Hashtable CreateProperties(bool forceUpdate);
	}
}
