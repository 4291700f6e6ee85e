/*
 * Displays a player's name and tag, taken from a PlayerProfileDialogContext when one is given and
 * otherwise from the local game state's profile. The dialog listens for profile updates only
 * between open and close. Each update re-runs the context lookup instead of using the profile it
 * receives. The dialog also shows the game version and build number, hides a debug panel at
 * initialization, and opens the name and options dialogs on request.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SetPlayerName;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile
{
    public class PlayerProfileDialog : ADialog
    {
        [SerializeField]
        private TextMeshProUGUI playerNameTxt;
        [SerializeField]
        private TextMeshProUGUI playerTagTxt;
        [SerializeField]
        private GameObject      debugPanel;
        [SerializeField]
        private TextMeshProUGUI versionTxt;

        private PlayerProfileVO playerProfile;

        protected override void InitializeView()
        {
            base.InitializeView();
            debugPanel.SetActive(false);
            var gameData = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GameData;
            // For example, version 1.2 with build 45 shows "1.2 #45".
            versionTxt.text = $"{gameData.GameVersion} #{gameData.BuildNumber}";
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            var playerProfileUpdatedSignal = GlobalContext.GetSignal<PlayerProfileUpdatedSignal>();
            playerProfileUpdatedSignal.AddListener(OnPlayerProfileUpdated);
        }

        protected override void OnBecomeForeground()
        {
            base.OnBecomeForeground();
            // Refreshes the labels from the cached playerProfile every time the dialog returns to
            // the foreground.
            UpdateUI();
        }

        protected override void OnClose()
        {
            base.OnClose();
            var playerProfileUpdatedSignal = GlobalContext.GetSignal<PlayerProfileUpdatedSignal>();
            playerProfileUpdatedSignal.RemoveListener(OnPlayerProfileUpdated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            var playerProfileUpdatedSignal = GlobalContext.GetSignal<PlayerProfileUpdatedSignal>();
            // The listener is also removed on destroy, so a dialog destroyed while still open does
            // not stay registered.
            playerProfileUpdatedSignal.RemoveListener(OnPlayerProfileUpdated);
        }

        protected override void OnContextChanged()
        {
            base.OnContextChanged();
            var context = this.GetContext<PlayerProfileDialogContext>();
            // A null context means the dialog shows the local player's own profile.
            if (context != null)
            {
                playerProfile = context.PlayerProfile;
            }
            else
            {
                playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            }

            UpdateUI();
        }

        public void UserActionSetPlayerName()
        {
            var dispatcher = GlobalContext.GetSignal<OpenDialogSignal>();
            dispatcher.Dispatch<SetPlayerNameDialog>();
        }

        public void UserActionOpenPlayerOptions()
        {
            var dispatcher = GlobalContext.GetSignal<OpenDialogSignal>();
            dispatcher.Dispatch<GameOptionsDialog>();
        }

        private void UpdateUI()
        {
            UpdateData(playerProfile);
        }

        private void OnPlayerProfileUpdated(PlayerProfileVO profile)
        {
            // The received profile is ignored; resolving the context again keeps a dialog that
            // shows another player's profile from switching to the updated local one.
            OnContextChanged();
        }

        private void UpdateData(PlayerProfileVO playerProfile)
        {
            playerNameTxt.text = playerProfile.PlayerName;
            // A tag of ABC123 is shown as "#ABC123".
            playerTagTxt.text  = "#" + playerProfile.PlayerTag;
        }
    }
}
