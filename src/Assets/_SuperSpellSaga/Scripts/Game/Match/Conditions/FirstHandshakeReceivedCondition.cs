/*
 * A state condition that holds once every remote human player has reported at least one game hash.
 * Local and non-human players are skipped, so an empty player list or a match with no remote
 * humans passes at once.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Galbezo.Scripts.Logger;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using LOGGER = Galbezo.Scripts.Logger.LogManager;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.Conditions
{

    public class FirstHandshakeReceivedCondition : IStateCondition
    {

        readonly IPlayerModel playerModel;

        public FirstHandshakeReceivedCondition(IPlayerModel playerModel)
        {
            this.playerModel = playerModel;
        }

        public bool IsFullfilled()
        {
            var players = playerModel.GetPlayers();

            foreach (var player in players)
            {
                if (player.PlayerType != EPlayerTypes.Human || player.IsLocalPlayer == true)
                    continue;

                // One remote human with an empty ReportedGameHashes list fails the whole check,
                // and the players after it are not examined.
                if (player.ReportedGameHashes.Count == 0)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
