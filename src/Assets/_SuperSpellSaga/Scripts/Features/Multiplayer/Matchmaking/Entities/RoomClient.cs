/*
 * Wraps a Photon player and mirrors only its spectator custom property, read at construction and
 * again on each UpdateProperties. Subclasses can write it through the protected field.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities
{
    public class RoomClient
    {
        public readonly PhotonPlayer Player;

        protected readonly PhotonProperty<bool> isSpectator = new PhotonProperty<bool>("spectator", false);

        public RoomClient(PhotonPlayer player)
        {
            Player = player;

            ParseProperties(player.CustomProperties);
        }

        #region Properties
        public ObscuredInt ClientId => Player.ID;
        public bool IsSpectator => isSpectator;
        #endregion

        public void UpdateProperties()
        {
            ParseProperties(Player.CustomProperties);
        }

        #region Protectd Methods
        protected void ParseProperties(Hashtable properties)
        {
            isSpectator.ParseFromProperties(properties);
        }
        #endregion
    }
}
