/*
 * Collects the inputs and partial results of the MatchHashService checksums so they can be sent
 * and printed. It holds the sender, game and total player hashes, turn and tick, plus each
 * player's level, hitpoints, grid hash and entry count. CreateDebugVo fills it from the global
 * models and the hash service. The nested serializers write it to and read it from a binary stream
 * in a fixed field order, and ToString turns it into multi-line log text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Persistence.Serializers.api;
using UnityUtilities.Persistence.Serializers.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs
{
    public class PvPDebugVO
    {
        public class PlayerDebugVO
        {
            #region Serialzier

            /// <summary>
            /// Writes the seven fields in declaration order. Deserialize must read them with
            /// matching types in the same order, so the two methods have to change together.
            /// </summary>
            public class Serializer : ISerializer<PlayerDebugVO>
            {
                public void Serialize(BinaryWriter writer, PlayerDebugVO value)
                {
                    writer.Write(value.PlayerName);
                    writer.Write(value.PlayerHash);
                    writer.Write(value.PlayerLevel);
                    writer.Write(value.PlayerHitPoiints);
                    writer.Write(value.PlayerIndex);
                    writer.Write(value.GridHash);
                    writer.Write(value.EntryCount);
                }

                public PlayerDebugVO Deserialize(BinaryReader reader)
                {
                    // Object initializer members are evaluated in textual order, so these reads
                    // follow the order in which the fields were written.
                    return new PlayerDebugVO
                    {
                        PlayerName = reader.ReadString(),
                        PlayerHash = reader.ReadInt64(),
                        PlayerLevel = reader.ReadInt32(),
                        PlayerHitPoiints = reader.ReadInt32(),
                        PlayerIndex = reader.ReadInt32(),
                        GridHash = reader.ReadInt64(),
                        EntryCount = reader.ReadInt32(),
                    };
                }
            }

            #endregion


            public string PlayerName;
            public long PlayerHash;
            public int PlayerLevel;
            public int PlayerHitPoiints;
            public int PlayerIndex;
            public long GridHash;
            public int EntryCount;

            #region Overrides of Object

            /// <summary>Returns a string that represents the current object.</summary>
            /// <returns>A string that represents the current object.</returns>
            public override string ToString()
            {
                return "[" + PlayerName + "] Hash: " + PlayerHash + " Level: " + PlayerLevel + " Hitpoints: " +
                       PlayerHitPoiints + " Index : " + PlayerIndex + " GridHash " + GridHash + " EntryCount " +
                       EntryCount;
            }

            #endregion
        }

        #region Serialzier

        /// <summary>
        /// Writes TotalPlayerHash before CurrentTurn and CurrentTick, unlike the field declaration
        /// order; Deserialize reads in this same order.
        /// </summary>
        public class Serializer : ISerializer<PvPDebugVO>
        {
            /// <summary>
            /// Writes and reads the player list through the generic enumerable serializer, using
            /// the nested PlayerDebugVO serializer for each element.
            /// </summary>
            private readonly IEnumerableSerializer<PlayerDebugVO> playerDebugSerializer =
                new IEnumerableSerializer<PlayerDebugVO>(new PlayerDebugVO.Serializer());
            public void Serialize(BinaryWriter writer, PvPDebugVO value)
            {
                writer.Write(value.Sender);
               writer.Write(value.GameHash);
               writer.Write(value.TotalPlayerHash);
               writer.Write(value.CurrentTurn);
               writer.Write(value.CurrentTick);
               playerDebugSerializer.Serialize(writer, value.Players);
            }

            public PvPDebugVO Deserialize(BinaryReader reader)
            {
                var debugVO = new PvPDebugVO();

                debugVO.Sender= reader.ReadString();
                debugVO.GameHash = reader.ReadInt64();
                debugVO.TotalPlayerHash = reader.ReadInt64();
                debugVO.CurrentTurn = reader.ReadInt32();
                debugVO.CurrentTick = reader.ReadInt32();
                // Players is readonly and already created, so the deserialized entries are
                // appended to it rather than assigned.
                debugVO.Players.AddRange(playerDebugSerializer.Deserialize(reader));

                return debugVO;
            }
        }

        #endregion


        /// <summary>
        /// Reads every value from the current global models at call time, so the numbers match what
        /// MatchHashService reports at that moment.
        /// </summary>
        public static PvPDebugVO CreateDebugVo()
        {
            PvPDebugVO debugVo = new PvPDebugVO();

            var service = GlobalContext.GetService<MatchHashService>();

            debugVo.Sender = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer().PlayerProfile.PlayerName;
            debugVo.GameHash = service.GetGameHash();
            debugVo.CurrentTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            debugVo.CurrentTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;
            debugVo.TotalPlayerHash = service.GetPlayersHash();

            IPlayerModel playerModel = GlobalContext.GetModel<IPlayerModel>();
            foreach (var player in playerModel.GetPlayers())
            {
                IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(player);
                PlayerDebugVO playerDebug = new PlayerDebugVO();

                playerDebug.PlayerName = player.PlayerProfile.PlayerName;
                // PlayerHash equals PlayerLevel plus PlayerHitPoiints plus GridHash, for example 3
                // + 40 + 9 = 52, so a grid difference shows up in both values.
                playerDebug.PlayerHash = service.GetPlayerHash(player);
                playerDebug.PlayerLevel = player.Level;
                playerDebug.PlayerHitPoiints = player.Hitpoints;
                playerDebug.GridHash = service.GetGridHash(grid);
                playerDebug.EntryCount = grid.GetEntryCount();

                debugVo.Players.Add(playerDebug);
            }
            return debugVo;
        }

        public string Sender;
        public long GameHash;
        public int CurrentTurn;
        public int CurrentTick;
        public long TotalPlayerHash;

        public readonly List<PlayerDebugVO> Players = new List<PlayerDebugVO>();

        #region Overrides of Object

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            var players = new string[Players.Count];
            for (int i = 0; i < Players.Count; i++)
            {
                PlayerDebugVO player = Players[i];
                players[i] = player.ToString();
            }

            // Produces one header line followed by one line per player from
            // PlayerDebugVO.ToString.
            return $"[{Sender}][Turn {CurrentTurn}][Tick {CurrentTick}] GameHash: {GameHash}, TotalPlayerHash: {TotalPlayerHash} " +
                   $"with {Players.Count} players:" + "\n" + string.Join("\n", players);
        }

        #endregion
    }
}
