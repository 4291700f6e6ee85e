/*
 * Changes the player's name on the backend first and then locally. A name that fails
 * PlayerNameHelper's local check never reaches the backend. After a successful request, the
 * profile name is set, then the name-updated, save and profile-updated signals are dispatched in
 * that order. Any failure, local or remote, shows the same invalid-name popup.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SetPlayerName;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Network;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Commands
{
    public class SetPlayerNameCommand : ICommand<string>
    {
        public void Execute(string newPlayerName)
        {
            // Local validation comes first, so invalid names cost no request.
            if (PlayerNameHelper.IsPlayerNameValid(newPlayerName))
            {
                SetUserNameBackendRequest.SendRequest(newPlayerName)
                                             .Then(()=>
                                                   {
                                                       // The profile is looked up inside the callback, so
                                                       // the name is set on whatever profile is current
                                                       // when the answer arrives.
                                                       var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
                                                       // The name is assigned before the signals so that
                                                       // listeners and the local save see the new value.
                                                       playerProfile.PlayerName = newPlayerName;
                                                       GlobalContext.GetSignal<PlayerNameUpdatedSignal>().Dispatch();
                                                       GlobalContext.GetSignal<SaveLocalPlayerDataSignal>().Dispatch();
                                                       GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(GlobalContext.GetModel<IGameState>().Profile);
                                                   })
                                             .Catch(ex =>
                                                    {
                                                        // On failure the activity indicator is stopped
                                                        // before the popup opens.
                                                        GlobalContext.GetService<ActivityIndicatorService>().StopIndicator();
                                                        // Every backend error, whatever its cause, is shown
                                                        // to the player as an invalid name.
                                                        ShowInvalidNameHint();
                                                    })
                                             .Done()
                    ;
            }
            else
            {
                ShowInvalidNameHint();
            }
        }

        /// <summary>
        /// The popup uses one key for both header and message, and its single OK button has no
        /// action attached.
        /// </summary>
        private void ShowInvalidNameHint()
        {
            var context = new PopUpDialogContext();
            context.HeaderLocaKey  = "label_invalidPlayerName";
            context.MessageLocaKey = "label_invalidPlayerName";
            context.Buttons.Add(new PopUpDialogButtonVO("button_ok_popUp"));
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<PopupDialog>(context);
        }
    }
}
