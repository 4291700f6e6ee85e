/*
 * Previews how far this player's XP bar would move if the spell chain now being built were cast.
 * Select and deselect actions recompute the preview from the player's XP plus the mana the chain
 * would earn. Successful lock-ins, failed lock-ins, invalid lock-in attempts and XP gained while
 * not building a spell all clear the preview. Players at max level get no preview, and the owner
 * must be set through SetPlayer before any event can match.
 */
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Registries = GameUtilities.Communication.Registries;
using UnityEngine;
using UnityUtilities.UI.impl;
using EActionTypes = Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Helpers.EActionTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class ManaLevelPreviewBar : MonoBehaviour, IPlayerView {
        [SerializeField] private ProgressBar previewProgressBar;
        [SerializeField] private Animator animator;

        private SuperSpellPlayer player;

        public void SetPlayer(SuperSpellPlayer player) {
            this.player = player;
        }

        private void Start() {
            // The preview starts empty, with no glow, until a chain is built.
            HidePreview();
            Registries.impl.GlobalContext.GetSignal<PlayerReceivedXpSignal>().AddListener(OnPlayerReceivedXp);
            Registries.impl.GlobalContext.GetSignal<SpellChainUpdatedSignal>().AddListener(OnSpellChainUpdated);
            Registries.impl.GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(OnSpellChainLockedIn);
            Registries.impl.GlobalContext.GetSignal<SpellChainLockInFailedSignal>().AddListener(OnSpellChaiLockInFailed);
        }



        private void OnDestroy() {
            Registries.impl.GlobalContext.GetSignal<PlayerReceivedXpSignal>().RemoveListener(OnPlayerReceivedXp);
            Registries.impl.GlobalContext.GetSignal<SpellChainUpdatedSignal>().RemoveListener(OnSpellChainUpdated);
            Registries.impl.GlobalContext.GetSignal<SpellChainLockedInSignal>().RemoveListener(OnSpellChainLockedIn);
            Registries.impl.GlobalContext.GetSignal<SpellChainLockInFailedSignal>().RemoveListener(OnSpellChaiLockInFailed);
        }

        private void OnSpellChainLockedIn(ISpellChain spellChain) {
            // Signals arrive for both players; only this bar's owner clears it.
            if (spellChain.Owner == player) {
                HidePreview();
            }
        }

        private void OnSpellChaiLockInFailed(ISpellChain spellChain) {
            if (spellChain.Owner == player) {
                HidePreview();
            }
        }

        private void OnPlayerReceivedXp(PlayerXpVO vo) {
            // XP can arrive while a chain is still being assembled; the model's input state
            // decides whether to recompute or to clear the preview.
            if (vo.Player.Equals(player)) {
                var playerInputModel = Registries.impl.GlobalContext.GetModel<IMatchPlayerInputModel>();
                var inputState = playerInputModel.GetPlayerInputState(vo.Player);

                // If the user is constructing a spell we need to update the xp progress
                if (inputState.IsBuildingSpell) {
                    UpdateProgress(inputState.CurrentSpellChain);
                } else {
                    HidePreview();
                }
            }
        }



        private void OnSpellChainUpdated(ISpellChain spellChain, EActionTypes actionType) {
            // HasMaxLevel is checked before the owner, so a max-level player from either side
            // returns early.
            if (spellChain.Owner.HasMaxLevel || !spellChain.Owner.Equals(player)) {
                // nothing to preview, return
                return;
            }

            if (actionType == EActionTypes.Select ||
                actionType == EActionTypes.Deselect
            ) {
                UpdateProgress(spellChain);
            }
            // if the spell chain is not valid anymore, we can assume that the player is the one
            // who causes it by not being able to lock in because of insufficient funds. In this
            // case we can hide the preview
            else if (actionType == EActionTypes.LockIn) {
                // The true argument is passed to IsSpellChainValid together with the chain; the
                // preview is cleared only when this check fails.
                var inputService = Registries.impl.GlobalContext.GetService<MatchInputService>();
                bool isChainValid = inputService.IsSpellChainValid(spellChain, true);

                if (!isChainValid) {
                    HidePreview();
                }
            }
        }

        private void UpdateProgress(ISpellChain spellChain) {
            // The bar's fraction is the player's XP plus the mana the chain would earn, divided by
            // GetTotalRequiredXpForNextLevel.
            var xpForNextLevel = player.GetTotalRequiredXpForNextLevel();
            // The earned mana is converted to int before it is added to the player's XP.
            var xpFromChain = (int)Registries.impl.GlobalContext.GetService<MatchManaService>().GetEarnedMana(spellChain);
            var newTotalXp = player.XP + xpFromChain;

            // Example: XP 3 with a required total of 10 and a chain earning 4 gives 7/10 = 0.7. A
            // chain earning 8 gives 11/10, which clamps to 1.
            float progress = Mathf.Clamp01((float)newTotalXp / (float)xpForNextLevel);

            // Show a glow effect and trigger glow animation if player would reach the next level
            animator.SetBool("IsGlowing", progress == 1);

            previewProgressBar.SetProgress(progress);
        }

        private void HidePreview() {
            animator.SetBool("IsGlowing", false);
            // Zero progress with no glow is the preview's hidden state.
            previewProgressBar.SetProgress(0);
        }
    }
}
