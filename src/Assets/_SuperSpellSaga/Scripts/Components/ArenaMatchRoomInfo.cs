/*
 * Keeps an arena room's matchmaking settings as PhotonProperty fields and moves them between this
 * object and Photon. These are the seed, elo, game mode id, required player count, spectator flag
 * and two area indices. Outgoing, CreateRoomOptions packs them into options for a new room and
 * ApplyToPhoton pushes changes into the joined room. Incoming, the RoomInfo constructor, the
 * RoomInfo setter and UpdateFromPhoton read a room's custom properties through ParseProperties.
 * CreateSqlQuery builds a lobby filter from these values, and its elo window widens as the attempt
 * number grows.
 */
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Common.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Helper;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Components
{
    public class ArenaMatchRoomInfo : AbstractRoomInfo
    {
        private RoomInfo roomInfo;

        private readonly PhotonProperty<int> seed = new PhotonProperty<int>("seed", int.MinValue);

        private readonly PhotonProperty<int> elo = new PhotonProperty<int>("C0", int.MinValue);
        private readonly PhotonProperty<int> gameModeId = new PhotonProperty<int>("C1", -1);
        private readonly PhotonProperty<byte> requiredPlayerCount = new PhotonProperty<byte>("C2", 2);
        private readonly PhotonProperty<bool> spectatorsAllowed = new PhotonProperty<bool>("C3", true);
        private readonly PhotonProperty<int> characterAreaIndex = new PhotonProperty<int>("C4", int.MinValue);
        private readonly PhotonProperty<int> areaIndex = new PhotonProperty<int>("C5", int.MinValue);

        #region Constructor
        /// <summary>
        /// Used when this client sets up a room; only the player count and game mode id come from
        /// the mode, and the count is cast through int to byte, so values above 255 wrap.
        /// </summary>
        public ArenaMatchRoomInfo(IGameMode gameMode)
        {
            requiredPlayerCount.UpdateValue((byte)(int) gameMode.RequiredPlayerCount);
            gameModeId.UpdateValue(gameMode.Id);
        }

        /// <summary>
        /// Fills values from an existing room's custom properties.
        /// </summary>
        public ArenaMatchRoomInfo(RoomInfo roomInfo)
        {
            UpdateProperties(roomInfo.CustomProperties);
        }
        #endregion

        #region Properties
        public int Seed
        {
            get => seed;
            set => seed.UpdateValue(value);
        }

        public int Elo
        {
            get => elo;
            set => elo.UpdateValue(value);
        }

        public int GameModeId
        {
            get => gameModeId;
            set => gameModeId.UpdateValue(value);
        }

        public bool SpectatorsAllowed
        {
            get => spectatorsAllowed;
            set => spectatorsAllowed.UpdateValue(value);
        }

        public int CharacterAreaIndex
        {
            get => characterAreaIndex;
            set => characterAreaIndex.UpdateValue(value);
        }

        public int AreaIndex
        {
            get => areaIndex;
            set => areaIndex.UpdateValue(value);
        }

        public int PlayerLifeTime { get; set; }

        /// <summary>
        /// Assigning null keeps the previously parsed values; any other room refreshes them.
        /// </summary>
        public RoomInfo RoomInfo
        {
            get => roomInfo;
            set
            {
                roomInfo = value;

                if (roomInfo == null) return; 
                
                UpdateProperties(roomInfo.CustomProperties);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Exposes every key CreateSqlQuery filters on, plus the spectator flag and player count,
        /// to the lobby, while the seed stays room-only. An empty room is removed at once
        /// (EmptyRoomTtl 0). PlayerLifeTime must be set before this call.
        /// </summary>
        public override RoomOptions CreateRoomOptions()
        {
            var result = new RoomOptions
            {
                MaxPlayers = requiredPlayerCount,
                PlayerTtl = PlayerLifeTime,
                EmptyRoomTtl = 0,
                CustomRoomPropertiesForLobby = new[]
                {                    
                    spectatorsAllowed.Key, gameModeId.Key,  elo.Key, requiredPlayerCount.Key, areaIndex.Key, characterAreaIndex.Key
                }
            };

            // Passes true for forceUpdate, whereas ApplyToPhoton passes false.
            var properties = CreateProperties(true);

            result.CustomRoomProperties = properties;

            return result;
        }

        public override void UpdateProperties(Hashtable properties)
        {
            ParseProperties(properties);
        }

        /// <summary>
        /// Only the master client inside a room writes room properties; the result tells the caller
        /// whether anything was sent.
        /// </summary>
        public bool ApplyToPhoton()
        {
            if (PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
            {
                PhotonNetwork.room.SetCustomProperties(CreateProperties(false));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing outside a room, leaving current values unchanged.
        /// </summary>
        public void UpdateFromPhoton()
        {
            if (!PhotonNetwork.inRoom) return;

            ParseProperties(PhotonNetwork.room.CustomProperties);
        }

        /// <summary>
        /// Holds only the elo entry, built with forceUpdate true.
        /// </summary>
        public Hashtable CreateExpectedProperties()
        {
            var result = new Hashtable();

            elo.ApplyToProperties(result, true);

            return result;
        }

        public override Hashtable CreateProperties(bool forceUpdate)
        {
            var result = new Hashtable();

            spectatorsAllowed.ApplyToProperties(result, forceUpdate);
            elo.ApplyToProperties(result, forceUpdate);
            requiredPlayerCount.ApplyToProperties(result, forceUpdate);
            areaIndex.ApplyToProperties(result, forceUpdate);
            characterAreaIndex.ApplyToProperties(result, forceUpdate);

            seed.ApplyToProperties(result, forceUpdate);
            gameModeId.ApplyToProperties(result, forceUpdate);

            return result;
        }

        /// <summary>
        /// Picks a tolerance range from the local profile's area and active character elo, then
        /// interpolates by attempt / 6 clamped to 0..1, so attempt 0 uses minTolerance and attempt
        /// 6 or more uses maxTolerance. Example: tolerances 50 and 150 at attempt 3 give 100, so an
        /// Elo of 1000 yields the window 900 to 1100.
        /// </summary>
        public override string CreateSqlQuery(int attempt)
        {
            PlayerProfileVO playerProfile =  GlobalContext.GetModel<IGameState>().Profile;
            
            var definitions = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            var areaDefinition = definitions.GetAreaDefinition(playerProfile.AreaDefinitionId.Value);

            var eloTolerance = areaDefinition.Matchmaking.EloTolerance.GetToleranceRange(playerProfile.ActiveCharacter.Elo);

            ObscuredInt distance = (ObscuredInt) Mathf.RoundToInt(Mathf.Lerp(eloTolerance.minTolerance, eloTolerance.maxTolerance, Mathf.Clamp01(attempt / 6f)));

            // Requires an equal game mode id and an elo inside the window; the area terms are
            // crossed, comparing the room's characterAreaIndex key with this areaIndex and the
            // room's areaIndex key with this characterAreaIndex.
            return string.Format("{0} == {1} AND {2} >= {3} AND {2} <= {4} AND {5} <= {8} AND {7} >= {6} ",
                gameModeId.Key, gameModeId.Value, elo.Key, Elo - (int) distance, Elo + (int) distance, characterAreaIndex.Key, characterAreaIndex.Value, areaIndex.Key, areaIndex.Value);
        }

        #endregion

        #region Private Methods
        private void ParseProperties(Hashtable properties)
        {
            spectatorsAllowed.ParseFromProperties(properties);
            elo.ParseFromProperties(properties);
            requiredPlayerCount.ParseFromProperties(properties);

            seed.ParseFromProperties(properties);
            gameModeId.ParseFromProperties(properties);
        }
        #endregion
    }
}
