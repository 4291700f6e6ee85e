/*
 * Builds additive checksums of the match state from the current tick, each player's level and
 * hitpoints, and each grid entry's id, mana type id and attachment type code. GetGameHash adds the
 * tick to GetPlayersHash, which adds up GetPlayerHash for every player, which in turn includes
 * GetGridHash of that player's grid. Because every part is added, the totals do not depend on the
 * order in which players or entries are enumerated.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

// ReSharper disable once CheckNamespace

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Services
{
    public class MatchHashService : GameUtilities.Communication.Services.api.IService
    {
        #region TypeHashCodes

        /// <summary>
        /// Maps each known attachment type to a fixed number. Types not listed here contribute -1
        /// through GetTypeHash.
        /// </summary>
        private static readonly Dictionary<Type, long> typeHashCodes = 
            new Dictionary<Type, long>{
                { typeof(SpellEntryAttachment), 1 },
                { typeof(ManaEntryAttachment), 2 },
                { typeof(TokenEntryAttachment), 3 },
            };

        #endregion


        public MatchHashService()
        {

        }

        public ObscuredLong GetGameHash()
        {
            ObscuredLong gameHash = 0;
            ObscuredInt ticks = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;
            gameHash += ticks;
            gameHash += (long)GetPlayersHash();

           return gameHash;
        }


        public ObscuredLong GetGridHash(IGameGrid grid)
        {
            long value = 0;

            foreach (IGridEntry entry in grid.GetEntries())
            {
                value += GetGridEntryHash(entry);
            }

            return value;
        }
        /// <summary>
        /// Example: an entry with Id 5, a mana type with Id 2 and a ManaEntryAttachment gives 5 + 2
        /// + 2 = 9.
        /// </summary>
        public ObscuredLong GetGridEntryHash(IGridEntry entry)
        {
            long value = entry.Id;

            // Mana Check. Exclude Damage Value to also check enemies with the same Spell.
            value += entry.Attachment.ManaType.Id;
            value += GetTypeHash(entry.Attachment.GetType());

            return value;
        }

        public ObscuredLong GetPlayersHash()
        {
            ObscuredLong playersHash = 0;
            IPlayerModel model = GlobalContext.GetModel<IPlayerModel>();
            foreach (var player in model.GetPlayers())
            {
                playersHash += GetPlayerHash(player);
            }

            return playersHash;
        }
  
        public ObscuredLong GetPlayerHash(SuperSpellPlayer player)
        {
            ObscuredLong playerHash = 0;
            playerHash += player.Level;
            playerHash += player.Hitpoints;

            IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(player);
            playerHash += (long)GetGridHash(grid);

            return playerHash;
        }

        private long GetTypeHash(Type type)
        {
            long hash;
            // An unknown attachment type logs a warning and contributes -1 instead of throwing.
            if (!typeHashCodes.TryGetValue(type, out hash))
            {
                Debug.LogWarning($"[MatchHashService] Failed to get hash of type '{type}'!");
                hash = -1;
            }

            return hash;
        }
    }
}
