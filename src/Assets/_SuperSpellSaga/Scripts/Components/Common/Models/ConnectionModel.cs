/*
 * Exposes Photon's connection flags as read-only properties that query PhotonNetwork on every
 * access, so they always reflect the live client state rather than a cached copy.
 */
using GameUtilities.Communication.Models.api;

namespace Assets._SuperSpellSaga.Scripts.Components.Common.Models
{
    public class ConnectionModel : IConnectionModel, IModel
    {
        public ConnectionModel()
        {
        }

        public bool IsConnecting
        {
            get
            {
                return PhotonNetwork.connecting;
            }
        }

        public bool IsConnected
        {
            get
            {
                return PhotonNetwork.connectedAndReady;
            }
        }

        public bool InLobby
        {
            get
            {
                return PhotonNetwork.insideLobby;
            }
        }

        public bool InRoom
        {
            get
            {
                return PhotonNetwork.inRoom;
            }
        }

        /// <summary>
        /// Unlike the four flags above, this value is not derived from PhotonNetwork; it holds
        /// whatever was last assigned and changes only when a caller sets it.
        /// </summary>
        public global::Assets._SuperSpellSaga.Scripts.Features.Multiplayer.EConnectionState ConnectionState { get; set; }
    }
}
