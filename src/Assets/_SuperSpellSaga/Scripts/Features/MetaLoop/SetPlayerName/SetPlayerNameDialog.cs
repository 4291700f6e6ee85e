/*
 * Lets the player edit their name. While open, the dialog listens for PlayerNameUpdatedSignal, and
 * the input shows the name from the IGameState model on open and after each update. Applying
 * dispatches SetPlayerNameSignal for a valid name or shows an invalid-name toast. The success
 * toast and refresh come only from the update signal, not from applying.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.Scripting;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SetPlayerName
{
    public class SetPlayerNameDialog : ADialog
    {
        [SerializeField] private TMP_InputField playerNameInput;
        
        protected override void OnOpen()
        {
            base.OnOpen();
            // Paired with RemoveListener in OnClose, so a closed dialog does not react to name
            // updates.
            GlobalContext.GetSignal<PlayerNameUpdatedSignal>().AddListener(OnPlayerNameUpdated);

            // Matches the validator's maximum, so the field cannot hold a name that fails on
            // length.
            playerNameInput.characterLimit = PlayerNameHelper.MaxPlayerNameLength;

            UpdatePlayerName();
        }

        protected override void OnClose()
        {
            base.OnClose();
            GlobalContext.GetSignal<PlayerNameUpdatedSignal>().RemoveListener(OnPlayerNameUpdated);
        }

        public void UserActionApplyName()
        {
            var playerName = playerNameInput.text;

            // The text is sent as typed, with no trimming.
            if (PlayerNameHelper.IsPlayerNameValid(playerName))
            {
                GlobalContext.GetSignal<SetPlayerNameSignal>().Dispatch(playerName);
            }
            else
            {
                var toastVO = new ToastVO("label_invalidPlayerName");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toastVO);
            }
        }

        private void OnPlayerNameUpdated()
        {
            var toast = new ToastVO("Player name updated!");
            GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toast);

            UpdatePlayerName();
        }

        private void UpdatePlayerName()
        {
            this.playerNameInput.text = (string)GlobalContext.GetModel<IGameState>().PlayerName;
        }
    }
}
