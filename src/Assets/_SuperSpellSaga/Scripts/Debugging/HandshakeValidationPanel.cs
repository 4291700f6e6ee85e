/*
 * Shows a warning when the multiplayer handshake reports a hash mismatch. In online matches it
 * listens to HandshakeHashMismatchOccuredSignal. On a mismatch it shows the turn, lists the debug
 * entries that HandshakeModel holds for that turn, and pauses the match by adding itself to
 * MatchPauseModel's pause anchors. The continue button removes that anchor and hides the warning,
 * and the listener is removed on destroy.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class HandshakeValidationPanel : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI turnTxt;

        [SerializeField]
        private GameObject warningState;

        [SerializeField]
        private Button continueButton;

        [SerializeField]
        private TextMeshProUGUI debugVoDrawerPrefab;

        [SerializeField]
        private Transform debugVoContainer;

        private void Start()
        {
            continueButton.onClick.AddListener(OnContinueClicked);
            warningState.SetActive(false);

            // Only online matches subscribe, so in other connection modes the warning never
            // appears.
            if (GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.ConnectionMode == EConnectionModes.Online)
                GlobalContext.GetSignal<HandshakeHashMismatchOccuredSignal>().AddListener(OnHashcodeMismatchOccured);
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<HandshakeHashMismatchOccuredSignal>().RemoveListener(OnHashcodeMismatchOccured);
        }

        private void OnHashcodeMismatchOccured(ObscuredInt turn)
        {
            this.turnTxt.text = "Turn " + turn;
            this.warningState.SetActive(true);
            this.ShowDebugVos(turn);
            this.PauseOrUnpause(true);
        }

        private void ShowDebugVos(ObscuredInt turn)
        {
            // Clears entries left from an earlier mismatch so only this turn's entries are listed.
            this.debugVoContainer.DestroyChildren();

            HandshakeModel handshakeModel = GlobalContext.GetModel<HandshakeModel>();
            HandshakeModel.HandshakeEntry entry = handshakeModel.GetEntry(turn);
            foreach (PvPDebugVO debugVo in entry.DebugVos)
            {
                TextMeshProUGUI drawner = Instantiate(this.debugVoDrawerPrefab);
                drawner.text = debugVo.ToString();
                // Passing false for worldPositionStays keeps the prefab's local layout values
                // under the container instead of preserving its world position.
                drawner.transform.SetParent(debugVoContainer, false);
            }
        }

        private void OnContinueClicked()
        {
            this.PauseOrUnpause(false);
            this.warningState.SetActive(false);
        }

        private void PauseOrUnpause(bool isPaused)
        {
            // Casts to the concrete MatchPauseModel to reach PauseAnchors; the cast throws
            // InvalidCastException if another IMatchPauseModel implementation is registered.
            MatchPauseModel matchPauseModel = (MatchPauseModel)GlobalContext.GetModel<IMatchPauseModel>();

            if (isPaused)
            {
                // The panel itself is the pause anchor, and OnContinueClicked removes this same
                // object.
                matchPauseModel.PauseAnchors.Add(this);
            }
            else
            {
                matchPauseModel.PauseAnchors.Remove(this);
            }
        }
    }
}
