/*
 * Starts a quest on a map slot with a list of heroes. It first checks the input, then charges the
 * parallel-start price if another quest is already running. Next it sets the quest's timer and
 * heroes locally and dispatches the slot and profile signals, all before the backend request is
 * sent. On success the quest is marked as confirmed by the server and QuestStartedSignal is
 * dispatched. Every failure, from the checks or from the server, goes through OnStartFailed.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
    public class StartQuestCommand : ICommand<MapReward,List<Character>>
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger( typeof( StartQuestCommand ) );

        #region ICommand implementation

        public void Execute( MapReward quest, List<Character> heroes )
        {
            if( quest == null )
            {
                OnStartFailed( new Exception( "[StartQuestCommand.Execute] quest == null" ) );
                return;
            }

            // An empty list is rejected the same way as null, so a quest never starts without
            // heroes.
            if( heroes == null || heroes.Count == 0 )
            {
                OnStartFailed( new Exception( "[StartQuestCommand.Execute] hero == null" ) );
                return;
            }

            if( quest.RewardDefinition == null )
            {
                OnStartFailed( new Exception( "[StartQuestCommand.Execute] quest.RewardDefinition == null" ) );
                return;
            }

            var gameState = GlobalContext.GetModel<IGameState>();
            var profile = gameState.Profile;
            // A second quest at the same time costs hard currency. For example, a balance of 50
            // with a price of 30 leaves 20. A balance of 20 with a price of 30 fails here, before
            // any quest state changes.
            if( profile.HasRunningQuest() )
            {
                var paralellPrice = (int)quest.RewardDefinition.QuestDetails.StartParalellPrice;
                if( profile.HardCurrency >= paralellPrice )
                {
                    profile.HardCurrency -= paralellPrice;
                }
                else
                {
                    OnStartFailed( new Exception( "[StartQuestCommand.Execute] Not enough HC to start parallel quest" ) );
                    return;
                }
            }

            // ReceivedFromServer stays false until OnQuestStarted runs, which tells apart a
            // locally started quest from one the backend has confirmed.
            quest.TimeLeft            = quest.RewardDefinition.DurationInSeconds;
            quest.ReceivedFromServer  = false;
            quest.AssignedHeroes = heroes;
            GlobalContext.GetSignal<MapSlotUpdatedSignal>().Dispatch( quest.Owner );
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch( profile );

            // When the request fails, the local changes above are left in place. OnStartFailed
            // either reloads the game or shows a popup whose only button reloads it.
            StartQuestBackendRequest.SendRequest( quest.Owner, heroes )
                                    .Then( () => OnQuestStarted( quest ) )
                                    .Catch( OnStartFailed );
        }

        #endregion

        private void OnQuestStarted( MapReward quest )
        {
            if( quest == null )
            {
                LOGGER.LogWarning( "quest == null, OnQuestStarted" );
                return;
            }

            quest.ReceivedFromServer = true;
            GlobalContext.GetSignal<QuestStartedSignal>().Dispatch( quest );
        }

        /// <summary>
        /// The exact message "Write failure" triggers an immediate reload with only a warning
        /// logged and no popup. Every other error is logged as an error and shows generic localised
        /// text; the exception details reach only the log.
        /// </summary>
        private void OnStartFailed( Exception exception )
        {
            if( exception.Message == "Write failure" )
            {
                LOGGER.LogWarning( "{0}\n{1}", exception.Message, exception.StackTrace );
                GlobalContext.GetSignal<ReloadGameSignal>().Dispatch();
                return;
            }

            LOGGER.LogError( "{0}\n{1}", exception.Message, exception.StackTrace );

            var context = new PopUpDialogContext();
            context.HeaderLocaKey  = "label_ex_general_header";
            context.MessageLocaKey = "label_ex_general_description";

            context.Buttons.Add( new PopUpDialogButtonVO( "button_reload_popUp", () => GlobalContext.GetSignal<ReloadGameSignal>().Dispatch() ) );

            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<PopupDialog>( context );
        }
    }
}
