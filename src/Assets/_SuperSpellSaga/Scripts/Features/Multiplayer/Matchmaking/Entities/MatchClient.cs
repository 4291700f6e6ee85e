/*
 * Wraps a Photon player and mirrors its player profile and seed custom properties. The constructor
 * reads them at once, and UpdateProperties rereads them. Setting PlayerProfile and Seed and then
 * calling ApplyToPhoton writes the nickname and both properties back.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities
{
    public class MatchClient
    {
        public readonly PhotonPlayer Player;
        
        private readonly PhotonProperty<PhotonPlayerProfile> playerProfile =
            new PhotonProperty<PhotonPlayerProfile>("pP", null);

        private readonly PhotonProperty<int> seed = new PhotonProperty<int>("seed", int.MinValue);

        #region Constructor
        public MatchClient(PhotonPlayer player)
        {
            Player = player;

            UpdateProperties();
        }
        #endregion

        #region Properties
        public PhotonPlayerProfile PlayerProfile
        {
            get => playerProfile.Value;
            set => playerProfile.UpdateValue(value);
        }

        public int Seed
        {
            get => seed;
            set => seed.UpdateValue(value);
        }

        public ObscuredInt ClientId => Player.ID;
        public string PlayerName => Player.NickName;
        public bool IsLocalClient => Player == PhotonNetwork.player;
        /// <summary>
        /// Local flag only; it is never written to or read from Photon properties.
        /// </summary>
        public bool HasLoadedScene { get; set; }
        #endregion

        public void UpdateProperties()
        {
            playerProfile.ParseFromProperties(Player.CustomProperties);
            seed.ParseFromProperties(Player.CustomProperties);
        }

        /// <summary>
        /// PlayerProfile must be set first: its default is null, so reading PlayerName would throw.
        /// </summary>
        public void ApplyToPhoton()
        {
            Player.NickName = playerProfile.Value.PlayerName;
            Player.SetCustomProperties(CreateCustomProperties(false));
        }

        #region Private Methods
        private Hashtable CreateCustomProperties(bool forceUpdate)
        {
            var result = new Hashtable();

            playerProfile.ApplyToProperties(result, forceUpdate);
            seed.ApplyToProperties(result, forceUpdate);

            return result;
        }
        #endregion
    }
}
