/*
 * Toggles the Facebook session. If a session is open, a popup asks the player whether to log out.
 * Otherwise the SDK login flow starts straight away.
 */
namespace Assets._SuperSpellSaga.Scripts.Facebook {
    using Assets._SuperSpellSaga.Scripts.Native;
    using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
    using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
    using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
    using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
    using GameUtilities.Communication.Commands.api;
    using GameUtilities.Communication.Registries.impl;

    public class FacebookLoginCommand : ICommand {
        public void Execute() {
            FacebookService fbService = GlobalContext.GetService<FacebookService>();
            if (fbService.IsLoggedIn) {
                PopUpDialogContext popUpDialogVo = new PopUpDialogContext();
                popUpDialogVo.HeaderLocaKey = "Facebook Logout";
                popUpDialogVo.MessageLocaKey = "Do you want to log out from Facebook?";
                // Only the OK button carries an action, and choosing it calls
                // FacebookService.Logout. Cancel has a null action and leaves the session as it
                // is.
                popUpDialogVo.Buttons.Add(new PopUpDialogButtonVO("button_ok_popUp", fbService.Logout));
                popUpDialogVo.Buttons.Add(new PopUpDialogButtonVO("button_cancel_popUp", null));
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<PopupDialog>(popUpDialogVo);
            }
            else {
                fbService.Login();
            }
        }
    }
}
