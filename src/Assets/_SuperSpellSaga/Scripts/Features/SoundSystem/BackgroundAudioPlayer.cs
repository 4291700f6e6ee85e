/*
 * Drives match background audio from gameplay signals through AudioPlayerService handles.
 * ArenaCreatedSignal stores the arena, and MatchStartedSignal starts random looping music at index
 * 0 plus optional noise. A local PlayerLeveledUpSignal cross-fades to that level's track at the
 * same position, and MatchFinishedSignal plays a won or lost clip. BeforeChangingSceneSignal stops
 * and forgets every handle and the arena, so a new ArenaCreatedSignal must come before the next
 * match start.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchArena;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    /// <summary>
    /// Handles the BackgroundAudio for the local Player.
    /// When the match starts a random BackgroundAudio couple (Music + Noise) 
    /// will play, which depends on the current <see cref="ArenaDefinition"/>.
    /// After the match the WonAudioProvider/LostAudioProvider will play depending
    /// on the match result.
    /// 
    /// Stage 1: Normal Music + Noise
    /// Stage 2: (When local player reaches a new level) Normal Music is replaced by ascendedAudio of the new level
    /// Stage 3: (When local player reaches a new level) Normal Music is replaced by ascendedAudio of the new level
    /// </summary>
    public class BackgroundAudioPlayer : IService, IDisposable
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(BackgroundAudioPlayer));

        [SerializeField]
        private AAudioProvider menuAudio;
        private ArenaDefinition arenaDefinition;

        private AudioPlayerHandle menuHandle;
        /// <summary>
        /// The current match music handle; it is replaced on each local level-up.
        /// </summary>
        private AudioPlayerHandle matchHanlde;
        private AudioPlayerHandle noiseHanlde;
        private AudioPlayerHandle matchResultHandle;

        /// <summary>
        /// The provider chosen at match start; its clip index follows the local player's level.
        /// </summary>
        private AAudioProvider currentMatchAudioProvider;

        #region Setup

        public BackgroundAudioPlayer()
        {
            GlobalContext.Signals.Get<MatchStartedSignal>().AddListener(OnMatchStarted);
            GlobalContext.Signals.Get<MatchFinishedSignal>().AddListener(OnMatchFinished);
            GlobalContext.Signals.Get<ArenaCreatedSignal>().AddListener(OnArenaCreated);
            GlobalContext.Signals.Get<PlayerLeveledUpSignal>().AddListener(OnPlayerLevelUp);
            GlobalContext.Signals.Get<BeforeChangingSceneSignal>().AddListener(OnBeforeChangingScene);
        }

        public void Dispose()
        {
            GlobalContext.Signals.Get<MatchStartedSignal>().RemoveListener(OnMatchStarted);
            GlobalContext.Signals.Get<MatchFinishedSignal>().RemoveListener(OnMatchFinished);
            GlobalContext.Signals.Get<ArenaCreatedSignal>().RemoveListener(OnArenaCreated);
            GlobalContext.Signals.Get<PlayerLeveledUpSignal>().RemoveListener(OnPlayerLevelUp);
            GlobalContext.Signals.Get<BeforeChangingSceneSignal>().RemoveListener(OnBeforeChangingScene);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Stops only the match music; the noise and the result clip keep playing.
        /// </summary>
        public void StopCurrentBackgroundMusic()
        {
            if (matchHanlde == null)
            {
                return;
            }
            var service = GlobalContext.GetService<AudioPlayerService>();
            service.StopSound(matchHanlde);
        }

        #endregion

        #region Event Handling

        private void OnArenaCreated(ArenaDefinition arenaDefinition)
        {
            // Music from the previous arena is stopped before the new arena replaces the stored
            // definition.
            if (matchHanlde != null)
            {
                var service = GlobalContext.GetService<AudioPlayerService>();
                service.StopSound(matchHanlde);
            }

            this.arenaDefinition = arenaDefinition;
        }

        private void OnMatchStarted()
        {
            // Random.Range with ints excludes the upper bound, so with 3 providers the index is 0,
            // 1 or 2. This needs an arena stored by ArenaCreatedSignal that has at least one
            // provider.
            var audioProviderIndex = UnityEngine.Random.Range(0, arenaDefinition.BackgroundAudioProvider.Length);
            var bgMusicAudioProvider = arenaDefinition.BackgroundAudioProvider[audioProviderIndex];
            currentMatchAudioProvider = bgMusicAudioProvider; //Save currentBg music provider
            var service = GlobalContext.GetService<AudioPlayerService>();

            matchHanlde = service.PlaySound(
                bgMusicAudioProvider.GetAudioClip(0),
                EAudioCategory.Background,
                true);

            // Background noise is optional for each arena.
            if (arenaDefinition.BackgroundNoise != null)
            {
                noiseHanlde = service.PlaySound(
                    arenaDefinition.BackgroundNoise.GetAudioClip(),
                    EAudioCategory.Background,
                    true);
            }
        }

        private void OnMatchFinished(MatchResultVO result)
        {
            var service = GlobalContext.GetService<AudioPlayerService>();

            service.StopSound(matchHanlde);
            service.StopSound(noiseHanlde);

            service.SweepAudioVolume(matchHanlde, 0, 2f, true);
            service.SweepAudioVolume(noiseHanlde, 0, 1f, true);

            AAudioProvider provider = null;
            // A draw takes the lost branch, because only a non-draw with a local winner selects
            // the won provider.
            if (!result.IsDraw && result.Winner.IsLocalPlayer)
            {
                //Local Player has won the match
                provider = arenaDefinition.WonAudioProvider;
            }
            else
            {
                //Local Player has lost the match
                provider = arenaDefinition.LostAudioProvider;
            }

            // An arena without a provider for the result plays nothing here.
            if (provider != null)
            {
                var audioDefinition = provider.GetAudioClip();
                matchResultHandle = service.PlaySound(audioDefinition, EAudioCategory.Background, false);
                // The clip is muted right after it starts and then swept up to the definition
                // volume over 1.5 s, which fades it in.
                service.SetAudioVolume(matchResultHandle, 0);
                service.SweepAudioVolume(matchResultHandle, audioDefinition.Volume, 1.5f);
            }
        }

        private void OnPlayerLevelUp(PlayerLevelUpVO playerLevelData)
        {
            // Level-ups of other players leave the music unchanged.
            if (playerLevelData.Player.IsLocalPlayer == false)
            {
                return;
            }
            if (currentMatchAudioProvider == null)
            {
                LOGGER.LogError("currentMatchAudioProvider == null, ArenaPrefab: '{0}'", arenaDefinition.name);
                return;
            }
            // NewLevel is 1-based: level 2 maps to index 1, and any index outside 0..Count-1 is
            // logged and ignored.
            var levelIndex = playerLevelData.NewLevel - 1;

            if (levelIndex < 0 || currentMatchAudioProvider.Count <= levelIndex)
            {
                LOGGER.LogError("Index out of boungs, index: '{0}', AudioProvider: '{1}'", levelIndex, currentMatchAudioProvider.name);
                return;
            }

            var service = GlobalContext.GetService<AudioPlayerService>();
            // The position is read before the old track fades, so the new track can resume at the
            // same point.
            var time = service.GetAudioTrackPosition(matchHanlde);
            // The old track fades to 0 over 4 s and is then stopped; matchHanlde is reassigned
            // right after, so only the sweep still holds the old handle.
            service.SweepAudioVolume(matchHanlde, 0, 4, true);
            matchHanlde = service.PlaySound(currentMatchAudioProvider.GetAudioClip(levelIndex), EAudioCategory.Background, true);
            service.SetAudioTrackPosition(matchHanlde, time);
            service.SetAudioVolume(matchHanlde, 0);
            // The new track starts muted and rises to 0.5 over 3 s while the old track fades out.
            service.SweepAudioVolume(matchHanlde, 0.5f, 3f);
        }

        private void OnBeforeChangingScene()
        {
            var service = GlobalContext.GetService<AudioPlayerService>();
            // StopSound ignores null handles and handles that were already stopped, so this works
            // whether or not a match ran.
            service.StopSound(matchResultHandle);
            service.StopSound(matchHanlde);
            service.StopSound(noiseHanlde);

            // Clearing the handles keeps StopCurrentBackgroundMusic and OnArenaCreated from
            // stopping anything after the scene change.
            matchResultHandle = null;
            matchHanlde = null;
            noiseHanlde = null;

            arenaDefinition = null;
        }

        #endregion
    }
}
