/*
 * Turns a failed backend request into a reaction the player sees. Execute first stops the activity
 * indicator, then picks a path by the exception. A "Write failure" message or a TLS fatal alert
 * reloads the game at once. A BackendException is routed by its error code to one of the Show
 * methods, and any other exception is logged and shown as the general error. Each Show method logs
 * the exception and opens a PopupDialog through OpenDialogSignal, with localisation keys for
 * header and message and one button.
 */
using System;

using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;

using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;

using Org.BouncyCastle.Crypto.Tls;

using SuperSpellSaga.Network.ConnectionProvider;

using Galbezo.Scripts.Logger;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Network.Commands {

    /// <summary>
    /// Command bound to the backend-failure signal; Execute receives the type of the failed
    /// request, which it does not read, and the exception raised.
    /// </summary>
    public class BackendRequestFailedCommand : ICommand<Type, Exception> {

        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(BackendRequestFailedCommand));

        public void Execute(Type requestType, Exception exception) {
            // Stopped before any branch so the indicator is off on every path, including the early
            // returns.
            GlobalContext.GetService<ActivityIndicatorService>().StopIndicator();
            // Exact, case-sensitive match on the message text: such failures only log a warning
            // and reload, with no dialog.
            if (exception.Message == "Write failure") {
                LOGGER.LogWarning("{0}\n{1}", exception.Message, exception.StackTrace);
                GlobalContext.GetSignal<ReloadGameSignal>().Dispatch();
                return;
            }

            BackendException bce = exception as BackendException;
            if (bce != null) {
                // ServerNotReachable and TimeOut share the no-network dialog; OutOfSync shows the
                // same keys as Error but logs only a warning; any code not listed falls back to
                // the general error.
                switch (bce.BackendErrorCode) {
                    case EBackendErrorCode.Error:         ShowDefaultError(exception);               break;
                    case EBackendErrorCode.MultipleDevices:        ShowMultipleDeviceError(exception);        break;
                    case EBackendErrorCode.ServerNotReachable:         ShowServerOfflineError(exception);         break;
                    case EBackendErrorCode.NoNetworkConnection:         ShowNoNetworkConnectionError(exception);   break;
                    case EBackendErrorCode.NeedToUpdate:         ShowNeedToUpdate(exception);               break;
                    case EBackendErrorCode.OutOfSync:         ShowOutOfSyncError(exception);             break;
                    case EBackendErrorCode.TimeOut:         ShowTimeOutException(exception);           break;
                    default:                                    ShowDefaultError(exception);               break;
                }
                return;
            }

            // A TLS fatal alert from the BouncyCastle stack logs its alert description and reloads
            // the game without a dialog.
            TlsFatalAlert tfa = exception as TlsFatalAlert;
            if (tfa != null) {
                LOGGER.LogError("{0}\n{1}\nAlert Desciption: {2}", exception.Message, exception.StackTrace, tfa.AlertDescription);
                GlobalContext.GetSignal<ReloadGameSignal>().Dispatch();
                return;
            }

            // Any other exception type lands here; ShowDefaultError then logs it a second time
            // before opening the dialog.
            LOGGER.LogError("{0}\n{1}\n", exception.Message, exception.StackTrace);
            ShowDefaultError(exception);
        }

        /// <summary>
        /// General error dialog with a reload button, also used for unlisted error codes and
        /// unknown exception types.
        /// </summary>
        public void ShowDefaultError(Exception exception) {
            LOGGER.LogError("{0}\n{1}", exception.Message, exception.StackTrace);

            PopUpDialogContext popUpDialogContext = new PopUpDialogContext();
            popUpDialogContext.HeaderLocaKey = "label_ex_general_header";
            popUpDialogContext.MessageLocaKey = "label_ex_general_description";
            popUpDialogContext.Buttons.Add(new PopUpDialogButtonVO("button_reload_popUp", () => GlobalContext.GetSignal<ReloadGameSignal>().Dispatch()));
            var openDialogSignal = GlobalContext.GetSignal<OpenDialogSignal>();
            openDialogSignal.Dispatch<PopupDialog>(popUpDialogContext);
        }

        /// <summary>
        /// Shown when the backend reports another device on the same account; the dialog offers
        /// only a reload button.
        /// </summary>
        public void ShowMultipleDeviceError(Exception exception) {
            LOGGER.LogWarning("{0}\n{1}", exception.Message, exception.StackTrace);

            PopUpDialogContext popUpDialogContext = new PopUpDialogContext();
            popUpDialogContext.HeaderLocaKey = "multiple_devices";
            popUpDialogContext.MessageLocaKey ="Another device is playing with the same account! You need to restart the game!";
            popUpDialogContext.Buttons.Add(new PopUpDialogButtonVO("button_reload_popUp", () => GlobalContext.GetSignal<ReloadGameSignal>().Dispatch()));
            var openDialogSignal = GlobalContext.GetSignal<OpenDialogSignal>();
            openDialogSignal.Dispatch<PopupDialog>(popUpDialogContext);
        }

        /// <summary>
        /// Server-unreachable errors reuse the no-network dialog, including its reload button.
        /// </summary>
        public void ShowServerOfflineError(Exception exception) {
            ShowNoNetworkConnectionError(exception);
        }

        public void ShowNeedToUpdate(Exception exception) {
            LOGGER.LogWarning("{0}\n{1}", exception.Message, exception.StackTrace);

            PopUpDialogContext popUpDialogContext = new PopUpDialogContext();
            popUpDialogContext.HeaderLocaKey = "label_ex_update_header";
            popUpDialogContext.MessageLocaKey = "label_ex_update_description";
            // Unlike the other dialogs, this button is created with a null action, so it does not
            // dispatch ReloadGameSignal.
            popUpDialogContext.Buttons.Add(new PopUpDialogButtonVO("button_update_popUp", null));
            var openDialogSignal = GlobalContext.GetSignal<OpenDialogSignal>();
            openDialogSignal.Dispatch<PopupDialog>(popUpDialogContext);
        }

        /// <summary>
        /// Also the target of ShowServerOfflineError and ShowTimeOutException, so changing its keys
        /// or button changes all three cases.
        /// </summary>
        public void ShowNoNetworkConnectionError(Exception exception) {
            LOGGER.LogWarning("{0}\n{1}", exception.Message, exception.StackTrace);

            PopUpDialogContext popUpDialogContext = new PopUpDialogContext();
            popUpDialogContext.HeaderLocaKey = "label_ex_no_internet_header";
            popUpDialogContext.MessageLocaKey = "label_ex_no_internet_description";
            popUpDialogContext.Buttons.Add(new PopUpDialogButtonVO("button_reload_popUp", () => GlobalContext.GetSignal<ReloadGameSignal>().Dispatch()));
            var openDialogSignal = GlobalContext.GetSignal<OpenDialogSignal>();
            openDialogSignal.Dispatch<PopupDialog>(popUpDialogContext);
        }

        /// <summary>
        /// Same header, message and reload button as the general error, logged at warning level
        /// instead of error.
        /// </summary>
        public void ShowOutOfSyncError(Exception exception) {
            LOGGER.LogWarning("{0}\n{1}", exception.Message, exception.StackTrace);

            PopUpDialogContext popUpDialogContext = new PopUpDialogContext();
            popUpDialogContext.HeaderLocaKey = "label_ex_general_header";
            popUpDialogContext.MessageLocaKey = "label_ex_general_description";
            popUpDialogContext.Buttons.Add(new PopUpDialogButtonVO("button_reload_popUp", () => GlobalContext.GetSignal<ReloadGameSignal>().Dispatch()));
            var openDialogSignal = GlobalContext.GetSignal<OpenDialogSignal>();
            openDialogSignal.Dispatch<PopupDialog>(popUpDialogContext);
        }

        /// <summary>
        /// Timeouts reuse the no-network dialog.
        /// </summary>
        public void ShowTimeOutException(Exception exception) {
           ShowNoNetworkConnectionError(exception);
        }
    }
}
