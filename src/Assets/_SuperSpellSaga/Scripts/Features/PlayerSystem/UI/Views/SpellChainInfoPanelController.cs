/*
 * Shows a floating info panel for the local player's spell chain while it is being built. Start
 * resolves the local player and that player's grid visualizer, subscribes to chain updates,
 * finished grid input and match end, then initializes and hides the panel, and OnDestroy removes
 * the three listeners. Chains of other players are ignored. A non-empty chain whose first tile
 * holds a spell entry moves the panel to the last tile, picks a side, and fills in the spell and
 * its computed power. An empty chain, finished input or match end hides the panel.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views
{
    public class SpellChainInfoPanelController : MonoBehaviour {
        [SerializeField]
        private SpellChainInfoPanel panel;

        [SerializeField]
        private Canvas canvas;

        private SuperSpellPlayer owner;

        GridVisualizer gridVisualizer;

        void Start() {
            owner = GlobalContext.GetService<PlayerService>().GetLocalPlayer();
            // The visualizer is the one the grid projector returns for the local player, so panel
            // positions are always computed on that player's grid.
            gridVisualizer = GlobalContext.GetModel<IGridModel>().GridProjector.GetGrid(owner);
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().AddListener(OnInputFinished);
            // Registered with AddListenerOnce, so only the first MatchFinishedSignal reaches
            // OnMatchFinished.
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListenerOnce(OnMatchFinished);
            panel.Initialize();
            panel.Hide();
        }

        void OnDestroy() {
            GlobalContext.GetSignal<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
            GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
            GlobalContext.GetSignal<PlayerGridInputFinishedSignal>().RemoveListener(OnInputFinished);
        }

        private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes spellChainActionType) {
            if (spellChain.Owner == owner) {
                UpdatePanel(spellChain);
            }
        }

        private void OnMatchFinished(MatchResultVO result) {
            panel.Hide();
        }

        private void UpdatePanel(ISpellChain spellChain) {
            if (spellChain.ChainLength > 0) {
                // Precondition: the first tile's attachment is null or a SpellEntryAttachment. A
                // null attachment leaves the panel as it was, without hiding it.
                SpellEntryAttachment spellEntry = (SpellEntryAttachment) spellChain.First.Attachment;
                if (spellEntry != null) {
                    canvas.enabled = false;
                    panel.gameObject.transform.position = gridVisualizer.GetWorldPosition(spellChain.Last.Coordinates);
                    int spellPower = GlobalContext.GetService<SpellCalculationService>().GetSpellPower(spellChain);
                    // Every column but the last counts as left. With width 5, X from 0 to 3 puts
                    // the panel on the right, and X 4 puts it on the left.
                    bool isOnLeftSide = spellChain.Last.Coordinates.X < spellChain.Last.Grid.Width - 1;
                    if (isOnLeftSide) {
                        panel.SetToRightSide();
                    } else {
                        panel.SetToLeftSide();
                    }

                    canvas.enabled = true;
                    panel.SetData(spellEntry.Spell.SpellDefinition, spellPower);
                    panel.Show();
                }
            } else {
                panel.Hide();
            }
        }

        private void OnInputFinished() {
            panel.Hide();
        }
    }
}
