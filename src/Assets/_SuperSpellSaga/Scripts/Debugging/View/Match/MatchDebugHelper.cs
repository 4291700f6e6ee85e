/*
 * Debug actions that reach into the running match through the global context. The kill commands
 * build kill actions, each stamped with the next possible execution turn, and send them through
 * either the scheduling signal or the player action signal. The invincibility commands add a
 * damage modifier for one player to the match damage model. The remaining commands cancel the
 * local player's active spell effect, print the match log, or attach a bot chosen for the local
 * player.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Actions.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.DamageModifiers;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match
{
    public class MatchDebugHelper : MonoBehaviour
    {
        /// <summary>
        /// The attribute also puts this method in the component's inspector context menu.
        /// </summary>
        [ContextMenu("Kill all players")]
        public void KillAllPlayers()
        {
            var players = GlobalContext.GetModel<IPlayerModel>().GetPlayers();
            foreach (SuperSpellPlayer initiatorOfAction in players)
            {
                // Each player gets a randomly chosen opponent. Here the opponent is the first
                // constructor argument and the looping player the second, which is the reverse of
                // the order used in KillOpponents.
                SuperSpellPlayer targetPlayer = GlobalContext.GetService<PlayerService>().GetRandomOpponent(initiatorOfAction);
                // The turn is fetched again for every action, not once for the whole loop.
                var executionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
                // Unlike the other kill commands, this one goes through ScheduleActionSignal, not
                // RegisterPlayerActionSignal.
                GlobalContext.GetSignal<ScheduleActionSignal>().Dispatch(new KillPlayerAction(targetPlayer, initiatorOfAction, executionTurn));
            }
        }

        public void KillOpponents()
        {
            var initiatorOfAction = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            var opponents = GlobalContext.GetService<PlayerService>().GetOpponents(initiatorOfAction);
            foreach (var opponent in opponents)
            {
                var executionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
                GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(new KillPlayerAction(initiatorOfAction, opponent, executionTurn));
            }
        }

        public void KillLocalPlayer()
        {
            var initiatorOfAction = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            var executionTurn = GlobalContext.GetService<MatchActionService>().GetNextPossibleExecutionTurn();
            // The local player is both initiator and target.
            GlobalContext.GetSignal<RegisterPlayerActionSignal>().Dispatch(new KillPlayerAction(initiatorOfAction, initiatorOfAction, executionTurn));
        }

        public void MakeLocalPlayerInvincible()
        {
            var initiatorOfAction = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            // Each call adds another modifier with a value of 0, and nothing in this class removes
            // one.
            GlobalContext.GetModel<IMatchDamageModel>().AddModifier(initiatorOfAction, new PercentualDamageModifier(0.0f));
        }

        public void MakeOpponentInvincible()
        {
            // Takes the player from PlayerService.GetOpponentOfLocalPlayer, so in a match with
            // several opponents only the one it returns is affected.
            SuperSpellPlayer initiatorOfAction = GlobalContext.GetService<PlayerService>().GetOpponentOfLocalPlayer();
            GlobalContext.GetModel<IMatchDamageModel>().AddModifier(initiatorOfAction, new PercentualDamageModifier(0.0f));
        }

        public void CancelActiveSpellOfLocalPlayer()
        {
            SuperSpellPlayer initiatorOfAction = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            GlobalContext.GetSignal<CancelActiveSpellEffectSignal>().Dispatch(initiatorOfAction);
        }

        public void PrintTickLog()
        {
            GlobalContext.GetService<MatchLogger>().Print();
        }

        public void AttachBot()
        {
            BotDefintionService botService = GlobalContext.GetService<BotDefintionService>();
            // Despite its name, the variable holds the player object returned by GetLocalPlayer,
            // and that object is passed to both the signal and the bot lookup.
            var localPlayerId = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            GlobalContext.GetSignal<AttachBotToPlayerSignal>().Dispatch(localPlayerId, botService.GetAppropriatedBotByPlayer(localPlayerId));
        }
    }
}
