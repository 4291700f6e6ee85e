using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Models.impl;
using Collections.Filtering.impl;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services
{
    /// <summary>
    ///     Manages player-related logic.
    /// </summary>
    public class PlayerService : AModelService<PlayerModel, IPlayerModel>
    {
        /// <param name="playerModel">Reference to the model for accessing player instances.</param>
        public PlayerService(PlayerModel playerModel) : base(playerModel)
        {
        }

        /// <summary>
        /// Returns the index of the specified player.
        /// </summary>
        /// <param name="player"></param>
        /// <returns></returns>
        public ObscuredInt GetPlayerIndex(SuperSpellPlayer player)
        {
            // This returns -1 when the player is not in the list. Index lookup uses the player's
            // IEquatable equality, which compares PlayerId.
            return (ObscuredInt) model.PlayerList.IndexOf(player);
        }

        /// <summary>
        /// Returns a random player that is not the calling player. 
        /// </summary>
        /// <param name="callingPlayer"></param>
        /// <returns></returns>
        public SuperSpellPlayer GetRandomOpponent(SuperSpellPlayer callingPlayer)
        {
            // The list is borrowed from a pool and returned before exit; the opponent is picked
            // before that return so the list is still filled.
            List<SuperSpellPlayer> items = ListPool<SuperSpellPlayer>.Get();

            // Players are added through this filtered view, so the caller is excluded as the list
            // is filled.
            var possibleOpponents = new FilteredCollection<SuperSpellPlayer>(items, new ExcludeFilter<SuperSpellPlayer>(callingPlayer));
            GlobalContext.GetModel<IPlayerModel>().GetPlayers(possibleOpponents);
            // Each calling player has its own randomizer from the match model.
            var opponent = GlobalContext.GetModel<IMatchRandomizeModel>().GetRandomizer(callingPlayer).GetRandom(possibleOpponents);

            items.Pool();
            
            return opponent;
        }

        /// <summary>
        ///     Returns the local player.
        /// </summary>
        /// <returns></returns>
        public SuperSpellPlayer GetLocalPlayer()
        {
            return model.GetLocalPlayer();
        }

        /// <summary>
        ///     Returns any player that is not the local player.
        /// </summary>
        /// <returns></returns>
        public SuperSpellPlayer GetOpponentOfLocalPlayer()
        {
            // This returns the first non-local player in list order, or null when every player is
            // local.
            foreach(var player in model.GetPlayers())
            {
                if(!player.IsLocalPlayer)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        ///     Returns a list of all players who are not the caster.
        /// </summary>
        /// <param name="caster"></param>
        /// <returns></returns>
        public IEnumerable<SuperSpellPlayer> GetOpponents(SuperSpellPlayer caster)
        {
            foreach (SuperSpellPlayer player in model.GetPlayers())
            {
                // This compares by reference, so a separate instance with the same PlayerId still
                // counts as an opponent.
                if (player != caster)
                {
                    yield return player;
                }
            }
        }

        /// <summary>
        /// Nothing checks for duplicates; a second local player replaces the LocalPlayer reference.
        /// </summary>
        public void AddPlayer(SuperSpellPlayer newPlayer)
        {
            model.PlayerList.Add(newPlayer);
            if (newPlayer.IsLocalPlayer)
            {
                model.LocalPlayer = newPlayer;
            }
        }
    }
}
