/*
 * Keeps a hitpoint bar and number in sync with one player. While enabled, it listens for heal,
 * damage and sudden-death signals and refreshes only for events about its player. Damage and heals
 * update the bar through SetProgress, whereas assigning the player and the start of sudden death
 * also set it immediately. The bar value is Hitpoints divided by MaxHitpoints as floats.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views
{
    /// <summary>
    ///     Displays current hitpoints/health of a player.
    /// </summary>
    public class CharacterHitpointsPanel : MonoBehaviour, IPlayerView
    {
        [SerializeField]
        private AnimatedProgressBarComponent hitPointsBar;

        [SerializeField]
        private TextMeshProUGUI hitPointsTxt;

        private SuperSpellPlayer player;

        /// <summary>
        /// Listeners exist only while the panel is enabled, so a disabled panel misses events until
        /// the next refresh.
        /// </summary>
        private void OnEnable()
        {
            GlobalContext.GetSignal<PlayerReceivedHealSignal>().AddListener(OnPlayerHealed);
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().AddListener(OnPlayerDamaged);
            GlobalContext.GetSignal<SuddenDeathModeStartedSignal>().AddListener(OnSuddenDeathStarted);
        }

        private void OnDisable()
        {
            GlobalContext.GetSignal<PlayerReceivedHealSignal>().RemoveListener(OnPlayerHealed);
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().RemoveListener(OnPlayerDamaged);
            GlobalContext.GetSignal<SuddenDeathModeStartedSignal>().RemoveListener(OnSuddenDeathStarted);
        }

        /// <summary>
        ///     Sets the player for this view.
        /// </summary>
        public void SetPlayer(SuperSpellPlayer player)
        {
            this.player = player;
            if (player != null)
            {
                UpdateUI();
                // Runs after UpdateUI so the bar lands on the current ratio at once. For example,
                // 30 of 120 hitpoints gives 0.25.
                hitPointsBar.SetProgressImmediately(player.Hitpoints/ (float)player.MaxHitpoints);
            }
        }

        private void OnPlayerDamaged(PlayerDamageVO message)
        {
            if (message.Target == player)
            {
                UpdateUI();
            }
        }

        private void OnSuddenDeathStarted()
        {
            UpdateUI();
            // After SetSuddenDeathMode, both values are 1, so the bar is set to 1.0 immediately.
            hitPointsBar.SetProgressImmediately(player.Hitpoints / (float)player.MaxHitpoints);
        }

        private void OnPlayerHealed(PlayerHealVO data)
        {
            if (data.Player == player)
            {
                UpdateUI();
            }
        }

        /// <summary>
        ///     Updates the ui for the specified player.
        /// </summary>
        private void UpdateUI()
        {
            hitPointsBar.SetProgress(player.Hitpoints / (float)player.MaxHitpoints);
            hitPointsTxt.text = player.Hitpoints.ToString();
        }
    }

}
