/*
 * Shows the match result dialog when a match finishes. It listens for the reward and
 * match-finished signals from Awake until OnDestroy. A received reward is cached. When the match
 * ends, all open dialogs are closed and the result dialog opens with the outcome, the cached
 * reward and the game mode. If no reward arrived before the finish signal, the dialog gets a null
 * reward.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Game.Match.UI
{
    public class UIMatchService : MonoBehaviour
    {
        [SerializeField] private DialogController dialogController;

        /// <summary>
        /// Latest reward received; null until a reward signal arrives and only replaced by the next
        /// one.
        /// </summary>
        private Reward matchReward = null;
        
        
        private void Awake()
        {
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(OnFinishedMatch);
            GlobalContext.GetSignal<RewardsReceivedSignal>().AddListener(OnMatchRewardReceived);
        }
        
        
        private void OnDestroy()
        {
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnFinishedMatch);
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(OnMatchRewardReceived);
        }


        private void OnMatchRewardReceived(Reward matchReward)
        {
            this.matchReward = matchReward;
        }
        
        
        private void OnFinishedMatch(MatchResultVO matchResult)
        {
            EMatchResults result = GetMatchResult(matchResult);
            dialogController.CloseAllDialogs();

            var ctx = new MatchResultDialogContext()
                      {
                        MatchResult = result,
                          MatchReward = matchReward,
                          GameMode = matchResult.GameMode
                      };

            dialogController.OpenDialog<MatchResultDialog>(ctx);
        }

        private EMatchResults GetMatchResult(MatchResultVO result)
        {
            // Draw is checked first, so Winner is read only for non-draws; e.g. a non-draw won by
            // the local player gives Victory, and any other winner gives Defeat.
            return result.IsDraw ? EMatchResults.Draw : (result.Winner.IsLocalPlayer ? EMatchResults.Victory : EMatchResults.Defeat);
        }
    }
}
