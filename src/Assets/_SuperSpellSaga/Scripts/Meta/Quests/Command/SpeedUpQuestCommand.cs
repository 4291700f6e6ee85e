/*
 * Speeds up a running quest by paying hard currency. The backend request is sent first. Only on
 * success is the quest's timer set to zero, the cost taken from the local profile, and the
 * profile-updated and reward-requested signals dispatched; the server's reward result is then
 * passed to CollectMapRewardCommand.OnRewardCollected. On failure the stack trace is logged, the
 * activity indicator is stopped, and a popup opens whose single button reloads the game.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Meta.Quests.Command
{
    public class SpeedUpQuestCommand : ICommand<MapReward,int>
    {
        public void Execute( MapReward quest, int hardCurrencyCost )
        {
            QuestSpeedUpBackendRequest.SendRequest<BackendRewardResult>( quest.Owner, hardCurrencyCost )
                .Then( rewardResult =>
                       {
                           // The quest now counts as finished, so the later collection step sees
                           // no time remaining.
                           quest.TimeLeft = 0;

                           var profile = GlobalContext.GetModel<IGameState>().Profile;
                           // The same cost sent with the request is subtracted here, only after
                           // the server accepted it, so a failed request leaves the local balance
                           // unchanged.
                           profile.HardCurrency -= hardCurrencyCost;
                           GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch( profile );
                           GlobalContext.GetSignal<MapRewardRequestedSignal>().Dispatch( quest );

                           // Runs after both signals above, so their listeners see the zeroed
                           // timer and the new balance before the reward is collected.
                           CollectMapRewardCommand.OnRewardCollected( quest, rewardResult );
                       } )
                .Catch( ex =>
                        {
                            Debug.LogError( ex.StackTrace );
                            GlobalContext.GetService<ActivityIndicatorService>().StopIndicator();
                            var context = new PopUpDialogContext();
                            context.HeaderLocaKey = "inconsitent_data";
                            // The raw exception text and stack trace go into the message field in
                            // place of a localisation key.
                            context.MessageLocaKey = ex.Message + "\n" + ex.StackTrace;
                            context.Buttons.Add( new PopUpDialogButtonVO( "button_ok_popUp", () => GlobalContext.GetSignal<ReloadGameSignal>().Dispatch() ) );

                            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<PopupDialog>( context );
                        } );
        }
    }
}
