/*
 * Decides whether a player whose hitpoints ran out should be marked killed, and if so records the
 * kill and announces it. It reads immortality and the latest damage record from the injected
 * damage model, then reads the current turn from the global match state model and dispatches the
 * global PlayerKilledSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Commands
{
    public class PlayerCheckKilledCommand : ICommand<SuperSpellPlayer>
    {
        private readonly MatchDamageModel matchDamageModel;
        public PlayerCheckKilledCommand(MatchDamageModel matchDamageModel)
        {
            this.matchDamageModel = matchDamageModel;
        }

        public void Execute(SuperSpellPlayer player)
        {
            // Players already flagged killed, or with hitpoints above zero, are left alone; zero
            // or negative hitpoints go on to the checks below.
            if (player.IsKilled || player.Hitpoints > 0)
            {
                return;
            }

            if (matchDamageModel.IsPlayerImmortal(player))
            {
                return;
            }

            // With no damage record the kill counts as self-inflicted; otherwise it is
            // self-inflicted only when the latest damage came from this player.
            ObscuredBool killedBySelf = true;
            DamageResultVO latestDamageResult = matchDamageModel.GetLatestDamageResult(player);
            if (latestDamageResult != null)
            {
                killedBySelf = latestDamageResult.DamageDealer == player;
            }

            // The player is marked before the signal is dispatched, so signal listeners run after
            // the kill has been recorded.
            player.SetKilled(GlobalContext.GetModel<IMatchStateModel>().CurrentTurn, killedBySelf);

            GlobalContext.GetSignal<PlayerKilledSignal>().Dispatch(player);
        }
    }
}
