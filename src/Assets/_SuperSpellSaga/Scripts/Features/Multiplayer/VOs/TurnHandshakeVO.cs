/*
 * Carries one player's turn number, game-state hash and list of input actions between clients,
 * together with a binary serializer for it. The serializer writes the player id through its own
 * serializer, then the turn, the hash and the actions, and reads them back in that order. The
 * element serializer for IAction is passed into the serializer's constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Persistence.Serializers.api;
using UnityUtilities.Persistence.Serializers.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs
{
    /// <summary>
    /// This data class represents the Information that is synced between two clients.
    /// </summary>
    /// <remarks>
    /// This VO is syncronously defined to define the current state of a running process at a conferenced state.
    /// </remarks>
    [Serializable]
    public class TurnHandshakeVO
    {
        public PlayerId PlayerId;
        public ObscuredInt Turn;
        public long GameStateHash;
        public List<IAction> Actions;
        
        public TurnHandshakeVO(PlayerId playerId, ObscuredInt turn, long gameStateHash)
        {
            PlayerId = playerId;
            Turn = turn;
            GameStateHash = gameStateHash;
            // Actions starts empty rather than null, so callers and Deserialize can add to it
            // directly.
            Actions = new List<IAction>();
        }

        public class Serializer : ISerializer<TurnHandshakeVO>
        {
            private readonly ISerializer<PlayerId> playerIdSerializer = new PlayerId.Serializer();
            private readonly IEnumerableSerializer<IAction> actionsSerializer;

            public Serializer(ISerializer<IAction> actionSerializer)
            {
                // Wraps the injected per-action serializer so the whole list is written and read
                // in one call.
                actionsSerializer = new IEnumerableSerializer<IAction>(actionSerializer);
            }

            public void Serialize(BinaryWriter writer, TurnHandshakeVO value)
            {
                playerIdSerializer.Serialize(writer, value.PlayerId);
                writer.Write(value.Turn); 
                writer.Write(value.GameStateHash);

                actionsSerializer.Serialize(writer, value.Actions);
            }

            public TurnHandshakeVO Deserialize(BinaryReader reader)
            {
                PlayerId playerId = playerIdSerializer.Deserialize(reader);
                // The turn is read as a 32-bit integer and the hash as a 64-bit one, so Serialize
                // must write them with those widths.
                int turn = reader.ReadInt32();
                long hash = reader.ReadInt64();

                var vo = new TurnHandshakeVO(playerId, turn, hash);

                IEnumerable<IAction> actions = actionsSerializer.Deserialize(reader); 
                // Actions are appended after construction because the constructor always starts
                // with an empty list.
                vo.Actions.AddRange(actions);

                return vo;
            }
        }
    }
}
