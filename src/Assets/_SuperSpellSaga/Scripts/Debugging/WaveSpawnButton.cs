/*
 * Debug controls for grid waves. One toggle sets every player's cards-per-wave to zero or back to
 * the configured WaveCardCount. A forced spawn runs a full wave for the local player without
 * changing that player's current count.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using UnityEngine;
using UnityEngine.UI;
using GameUtilities.Communication.Registries.impl;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class WaveSpawnButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject spawnDisabledState;

        /// <summary>
        /// Starts true, so the first toggle disables spawning; Awake hides the disabled-state
        /// object to match.
        /// </summary>
        private bool isSpawning = true;

        private void Awake()
        {
            spawnDisabledState.SetActive(false);
        }

        public void ToggleWaveSpawning()
        {
            int waveCardCount = 0;
            
            if (isSpawning)
            {
                isSpawning = false;
                waveCardCount = 0;
                spawnDisabledState.SetActive(true);
                Debug.Log("Disabled wave spawning for local player");
            }
            else
            {
                isSpawning = true;
                waveCardCount = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.GridConfiguration.WaveCardCount;
                spawnDisabledState.SetActive(false);
                Debug.Log("Enabled wave spawning for local player");
            }

            foreach (SuperSpellPlayer player in GlobalContext.GetModel<IPlayerModel>().GetPlayers())
            {
                // Applied to each player the model returns, not only the local one.
                GlobalContext.GetSignal<SetCardsPerWaveSignal>().Dispatch(player, waveCardCount);
            }
        }

        public void SpawnWave()
        {
            SuperSpellPlayer player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            // Keeps the current count so it can be put back after the forced wave.
            ObscuredInt cur = GlobalContext.GetModel<IGridWaveModel>().GetWaveCardCount(player.PlayerProfile.PlayerId);
            ObscuredInt max = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode.GridConfiguration.WaveCardCount;
            // Order matters: raise the count to the configured maximum, spawn, then restore cur.
            // Spawning before the raise would use the current count, which the toggle may have set
            // to zero.
            GlobalContext.GetSignal<SetCardsPerWaveSignal>().Dispatch(player, max);
            GlobalContext.GetSignal<SpawnNextWaveSignal>().Dispatch();
            GlobalContext.GetSignal<SetCardsPerWaveSignal>().Dispatch(player, cur);
        }
    }
}
