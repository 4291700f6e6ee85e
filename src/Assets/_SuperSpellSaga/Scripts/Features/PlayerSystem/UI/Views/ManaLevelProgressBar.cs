/*
 * Renders one player's progress toward the next level as an animated bar divided into slices, one
 * slice per XP point the level requires. SetPlayer subscribes to the level-up and XP signals and
 * builds the slices. XP events refresh the fill, and level-up events rebuild the slices for the
 * new level.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Registries = GameUtilities.Communication.Registries;
using System;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class ManaLevelProgressBar : MonoBehaviour, IPlayerView {
        [SerializeField] private AnimatedProgressBarComponent progressBar;
        [SerializeField] private Transform slicePrefab;
        [SerializeField] private Transform sliceContainer;
        private SuperSpellPlayer player;

        private void OnDestroy() {
            Registries.impl.GlobalContext.GetSignal<PlayerLeveledUpSignal>().RemoveListener(OnLevelUp);
            Registries.impl.GlobalContext.GetSignal<PlayerReceivedXpSignal>().RemoveListener(OnXPEarned);
        }

        public void SetPlayer(SuperSpellPlayer player) {
            this.player = player;

            // With a null player nothing is subscribed and no slices are built.
            if (player != null) {
                Registries.impl.GlobalContext.GetSignal<PlayerLeveledUpSignal>().AddListener(OnLevelUp);
                Registries.impl.GlobalContext.GetSignal<PlayerReceivedXpSignal>().AddListener(OnXPEarned);

                CreateSlices();
                UpdateUI();
            }
        }

        private void CreateSlices() {
            // Old slices are destroyed first, so rebuilding after a level-up does not stack two
            // sets.
            sliceContainer.DestroyChildren();

            var gameMode = Registries.impl.GlobalContext.GetModel<Features.MatchConfiguration.IMatchConfigurationModel>().GameMode;
            var requiredXpForNextLevel = gameMode.LevelingConfig.GetRequiredLevelUpXp(player.Level);

            // Example: if the level needs 5 XP, 5 slice instances are created. A value of zero or
            // less creates none.
            for (int i = 0; i < requiredXpForNextLevel; i++) {
                UnityEngine.Object.Instantiate(slicePrefab, sliceContainer, false);
            }
        }

        private void UpdateUI() {
            var levelService = Registries.impl.GlobalContext.GetService<PlayerLevelService>();
            // The fraction comes from PlayerLevelService rather than being computed here, so the
            // bar and the level rules stay in agreement.
            var progress = (float)levelService.GetProgressOfNextLevel(player);
            progressBar.SetProgress(progress);
        }

        private void OnXPEarned(PlayerXpVO vo) {
            if (vo.Player == player) {
                UpdateUI();
            }
        }

        private void OnLevelUp(PlayerLevelUpVO vo) {
            if (vo.Player == player) {
                CreateSlices();
                UpdateUI();

                var service = Registries.impl.GlobalContext.GetService<PlayerLevelService>();
                // At max level the bar snaps straight to full, without animating.
                if (service.HasPlayerMaxLevel(vo.Player)) {
                    progressBar.SetProgressImmediately(1f);
                }
            }
        }
    }
}
