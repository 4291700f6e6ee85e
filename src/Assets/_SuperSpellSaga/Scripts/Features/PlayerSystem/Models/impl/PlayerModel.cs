/*
 * Holds the match's players in one list, which both this model and PlayerService change directly,
 * plus a separately assigned LocalPlayer property. Lookups scan the list by index, by PlayerId, or
 * for the first entry flagged as local. SortPlayerList reorders the list by PlayerId through the
 * shared comparer. One GetPlayers overload copies the players into a caller's collection, and the
 * other returns the live list.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Models.impl
{
    /// <summary>
    ///     Is responsible for managing the player list and providing a handle for the local player.
    /// </summary>
    public class PlayerModel : AModel, IPlayerModel
    {
        public readonly List<SuperSpellPlayer> PlayerList;

        public PlayerModel()
        {
            PlayerList = new List<SuperSpellPlayer>();
        }

        public int PlayerCount
        {
            get { return PlayerList.Count; }
        }

        /// <summary>
        /// Set by PlayerService.AddPlayer. GetLocalPlayer searches the list instead of reading this
        /// property.
        /// </summary>
        public SuperSpellPlayer LocalPlayer { get; set; }

        /// <see cref="IPlayerModel"/>
        public SuperSpellPlayer GetLocalPlayer()
        {
            return  PlayerList.Find(player => player.IsLocalPlayer);
        }

        public SuperSpellPlayer GetPlayerByIndex(int playerIndex)
        {
            return PlayerList[playerIndex];
        }

        public void GetPlayers(ICollection<SuperSpellPlayer> container)
        {
            // Clears the container first, so repeated calls with a pooled or reused collection
            // don't accumulate entries.
            container.Clear();
            foreach (SuperSpellPlayer player in PlayerList)
            {
                container.Add(player);
            }
        }

        public List<SuperSpellPlayer> GetPlayers()
        {
            // Returns the backing list itself, so any change the caller makes changes the model.
            return PlayerList;
        }

        public ObscuredInt GetMaxHitpointsFromAllPlayers()
        {
            // Starts at 0, so an empty list yields 0. For example, players with 80 and 120 max
            // hitpoints yield 120.
            ObscuredInt maxHealth = 0;
            foreach (var player in PlayerList)
            {
                maxHealth = Mathf.Max((int)maxHealth, (int)player.MaxHitpoints);
            }
            return maxHealth;
        }

        public SuperSpellPlayer GetPlayer(PlayerId playerId)
        {
            foreach(SuperSpellPlayer player in PlayerList)
            {
                if(player.PlayerId.Equals(playerId))
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        ///     Sorts the player list.
        /// </summary>
        public void SortPlayerList()
        {
            PlayerList.Sort(SuperSpellPlayerComparer.Instance);
        }

        

    }

}
