/*
 * Room client for the local Photon player: the base constructor reads the player's existing
 * spectator flag, then this constructor overrides it with the given value, and ApplyToPhoton
 * publishes it as a player custom property.
 */
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities
{
    public class LocalRoomClient : RoomClient
    {
        public LocalRoomClient(bool spectator) : base(PhotonNetwork.player)
        {
            isSpectator.UpdateValue(spectator);
        }

        public void ApplyToPhoton()
        {
            Player.SetCustomProperties(CreateProperties(false));
        }

        protected Hashtable CreateProperties(bool forceUpdate)
        {
            var result = new Hashtable();

            isSpectator.ApplyToProperties(result, forceUpdate);

            return result;
        }
    }
}
