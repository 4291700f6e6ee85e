/*
 * Rebuilds the per-player input states. The map is cleared first, so states from an earlier setup
 * are dropped. Then a fresh PlayerInputState keyed by the player is added for each player the
 * player model returns.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Commands
{
    public class SetupMatchInputSystemCommand : ICommand
    {
        private readonly MatchPlayerInputModel inputModel;

        public SetupMatchInputSystemCommand(MatchPlayerInputModel inputModel)
        {
            this.inputModel = inputModel;
        }

        public void Execute()
        {
            inputModel.InputStates.Clear();

            List<SuperSpellPlayer> players = GlobalContext.GetModel<IPlayerModel>().GetPlayers();

            foreach (var player in players)
            {
                inputModel.InputStates.Add(player, new PlayerInputState(player));
            }
        }
    }
}
