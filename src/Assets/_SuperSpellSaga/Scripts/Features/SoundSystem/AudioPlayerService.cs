/*
 * Plays sounds on pooled AudioSources and tracks each playing sound by a handle, applying
 * per-category volumes. PlaySound takes a source from the pool, scales the definition volume by
 * category and master volume, and registers the handle. For one-shot sounds it also schedules a
 * timer that stops the sound after the clip's pitch-adjusted length. StopSound unregisters the
 * handle and pools the source, so later calls with that handle return early. SetVolume rescales
 * all active sources and saves the options. Fades run through a linear sweep whose callback either
 * sets the volume or stops the handles that are marked for stopping.
 */
using System.Collections.Generic;
using System.IO;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityUtilities.Pooling;
using UnityUtilities.Persistence.Serializers.api;
using GameUtilities.Persistence.api;


namespace Assets._SuperSpellSaga.Scripts.Features.SoundSystem
{
    /// <summary>
    /// Holds a volume for each audio category; the constructor sets All, Background and Effect to
    /// 1, so a new instance plays at full volume, and SetVolume keeps values within 0..1.
    /// </summary>
    [System.Serializable]
    public class AudioPlayerOptions
    {
        public AudioPlayerOptions()
        {
            AudioCategoryVolumeMap = new Dictionary<EAudioCategory, float>
            {
                {EAudioCategory.All, 1f},
                {EAudioCategory.Background, 1f},
                {EAudioCategory.Effect, 1f}
            };
        }

        public Dictionary<EAudioCategory, float> AudioCategoryVolumeMap { get; set; }

        #region Serializer

        /// <summary>
        /// Writes only the three category volumes, as floats in the fixed order All, Background,
        /// Effect; Deserialize has to read them back in exactly that order.
        /// </summary>
        public class Serializer : ISerializer<AudioPlayerOptions>
        {
            public void Serialize(BinaryWriter writer, AudioPlayerOptions audioPlayerOptions)
            {
                writer.Write(audioPlayerOptions.AudioCategoryVolumeMap[EAudioCategory.All]);
                writer.Write(audioPlayerOptions.AudioCategoryVolumeMap[EAudioCategory.Background]);
                writer.Write(audioPlayerOptions.AudioCategoryVolumeMap[EAudioCategory.Effect]);
            }

            public AudioPlayerOptions Deserialize(BinaryReader reader)
            {
                // The nested initializer has no new, so it assigns into the dictionary the
                // constructor already created instead of replacing it.
                return new AudioPlayerOptions
                {
                    AudioCategoryVolumeMap = 
                    {
                        [EAudioCategory.All] = reader.ReadSingle(),
                        [EAudioCategory.Background] = reader.ReadSingle(),
                        [EAudioCategory.Effect] = reader.ReadSingle()
                    }
                };
            }
        }

        #endregion
    }

    /// <summary>
    /// Identifies one playing sound; Equals and GetHashCode use only the id, which lets the handle
    /// serve as a dictionary key. Volume is the unscaled sound volume that the service multiplies
    /// by the category modifier.
    /// </summary>
    public class AudioPlayerHandle
    {
        private readonly int id;

        public EAudioCategory Category { get; private set; }
        public float Volume { get; internal set; }

        public AudioPlayerHandle(int id, EAudioCategory category, float volume)
        {
            this.id = id;
            Category = category;
            Volume = volume;
        }

        public override bool Equals(object obj)
        {
            var audioPlayerHandle = obj as AudioPlayerHandle;
            if (audioPlayerHandle == null)
            {
                return false;
            }

            return id == audioPlayerHandle.id;
        }

        public override int GetHashCode()
        {
            return id;
        }
    }

    public class AudioPlayerService : IService
    {
        private GameObject gameObject;
        private readonly ComponentPool<AudioSource> audioSourcePool;
        /// <summary>
        /// Sounds currently playing. A handle stays here from PlaySound until StopSound or
        /// StopAllSounds, and every other method treats its absence as a finished or unknown sound.
        /// </summary>
        private readonly Dictionary<AudioPlayerHandle, AudioSource> activeAudioSources;
        /// <summary>
        /// Handles whose running sweep should stop the sound when it finishes, instead of applying
        /// the final volume.
        /// </summary>
        private readonly HashSet<AudioPlayerHandle> sweepAudioHandleSet;

        /// <summary>
        /// A single delegate instance for OnSoundFinished, created in the constructor and passed to
        /// every finish timer.
        /// </summary>
        private readonly AudioPlayerHandleDel audioPlayerHandleDel;
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AudioPlayerService));
        /// <summary>
        /// Incremented before use, so the first handle gets id 1 and each later handle gets the
        /// next id.
        /// </summary>
        private int nextAudioHandlerId;
        private delegate void AudioPlayerHandleDel(AudioPlayerHandle handle);

        public AudioPlayerOptions AudioPlayerOptions { get; set; }

        #region Setup

        public AudioPlayerService()
        {
            gameObject = new GameObject("AudioPlayerService");
            // Both objects survive scene loads, so pooled sources and the sounds they play outlive
            // scene changes.
            Object.DontDestroyOnLoad(gameObject);

            var audioSourceContainer = new GameObject("AudioSourceContainer");
            Object.DontDestroyOnLoad(audioSourceContainer);

            var audioSourceContrainer = audioSourceContainer.AddComponent<AudioSource>();

            AudioPlayerOptions = new AudioPlayerOptions();

            sweepAudioHandleSet = new HashSet<AudioPlayerHandle>();
            // PlaySound takes sources from this pool, and StopSound and StopAllSounds return them
            // to it.
            audioSourcePool = new ComponentPool<AudioSource>(gameObject.transform, audioSourceContrainer, 8);
            audioSourcePool.FillPool(4);

            activeAudioSources = new Dictionary<AudioPlayerHandle, AudioSource>();

            audioPlayerHandleDel = OnSoundFinished;

            // The service subscribes here for its whole lifetime, so SetVolume and StopAllSounds
            // can be reached through these signals as well as by direct calls.
            GlobalContext.Signals.Get<SetAudioVolumeSignal>().AddListener(SetVolume);
            GlobalContext.Signals.Get<StopAllSoundSignal>().AddListener(StopAllSounds);
        }

        #endregion

        #region Play Sound

        /// <summary>
        /// Overload for looping control that always plays in the Effect category.
        /// </summary>
        public AudioPlayerHandle PlaySound(AAudioDefinition audioDefinition, bool loop)
        {
            return PlaySound(audioDefinition, EAudioCategory.Effect, loop);
        }

        public AudioPlayerHandle PlaySound(AAudioDefinition audioDefinition, EAudioCategory category = EAudioCategory.Effect, bool loop = false)
        {
            // A null definition or a null clip logs an error and returns null. StopSound ignores
            // null handles silently, while other methods reject them in GetAudio with a warning.
            if (audioDefinition == null)
            {
                LOGGER.LogError("AudioDefinition is null when trying to play audio");
                return null;
            }

            if (audioDefinition.AudioClip == null)
            {
                LOGGER.LogError("AudioClip is null when trying to play audio, AudioDefinition: {0}", audioDefinition.name);
                return null;
            }


            AudioSource audioSource = audioSourcePool.Get();
            // A pooled source may still hold an earlier clip and position; resetting time makes
            // the new clip start from its beginning.
            if (audioSource.clip != null)
            {
                audioSource.time = 0;
            }

            var categoryVolumeModifier = GetAudioVolumeModifier(category);
            var volume = audioDefinition.Volume;
            audioSource.clip = audioDefinition.AudioClip;
            audioSource.pitch = audioDefinition.Pitch;
            // Example: definition volume 0.8, Effect 0.5 and master 1 give a source volume of 0.4.
            audioSource.volume = volume * categoryVolumeModifier;
            audioSource.Play();
            audioSource.loop = loop;
            
            // The handle keeps the unscaled definition volume so later category changes can
            // rescale from it.
            var audioPlayerHandle = new AudioPlayerHandle(++nextAudioHandlerId, category, volume);
            activeAudioSources.Add(audioPlayerHandle, audioSource);

            // Looping sounds get no timer and play until they are stopped explicitly.
            if (loop == false)
            {
                var timerService = GlobalContext.GetService<TimerService>();
                var absPitch = Mathf.Abs(audioSource.pitch);
                // A pitch of 2 plays a 4 s clip in 2 s, so the timer uses length divided by the
                // absolute pitch; at pitch 0 that would divide by zero, so the raw length is used
                // instead.
                var playDuration = absPitch > 0f ? audioDefinition.AudioClip.length / absPitch : audioDefinition.AudioClip.length;
                // When the timer fires, OnSoundFinished stops the handle; if the sound was already
                // stopped, the handle is no longer registered and nothing happens.
                timerService.AddTimer(audioPlayerHandleDel, playDuration, false, -1f, false, audioPlayerHandle);
            }

            return audioPlayerHandle;
        }

        #endregion

        #region Stop Sound

        public void StopSound(AudioPlayerHandle handle)
        {
            // Null is checked here, before GetAudio, so stopping a null handle stays silent
            // instead of logging a warning.
            if (handle == null)
            {
                return;
            }

            var audioSource = GetAudio(handle);
            if (audioSource == null)
            {
                return;
            }
            
            // The handle is removed before its source is pooled, so it can no longer reach that
            // source once another sound reuses it.
            activeAudioSources.Remove(handle);

            audioSource.Stop();
            audioSource.time = 0f;
            
            audioSourcePool.Pool(audioSource);
        }

        #endregion

        #region Volume

        /// <summary>
        /// Listener of SetAudioVolumeSignal. After updating the values it dispatches
        /// SaveAudioConfigSignal, which AudioConfig binds to SaveAudioConfigCommand, so every
        /// volume change is persisted.
        /// </summary>
        public void SetVolume(EAudioCategory category, float newVolume)
        {
            // Example: 1.3 becomes 1 and -0.2 becomes 0.
            var clampedVolume = Mathf.Clamp(newVolume, 0f, 1f);
            AudioPlayerOptions.AudioCategoryVolumeMap[category] = clampedVolume;

            // Every active sound is rescaled, not only those in the changed category, because a
            // change to All affects every category.
            foreach (var audioPlayerHandleAndSource in activeAudioSources)
            {
                var audioPlayerHandle = audioPlayerHandleAndSource.Key;
                audioPlayerHandleAndSource.Value.volume = audioPlayerHandle.Volume * GetAudioVolumeModifier(audioPlayerHandle.Category);
            }
            //DISPATCH EVENT TO SAVE VOLUME PREFS
            GlobalContext.Signals.Get<SaveAudioConfigSignal>().Dispatch(AudioPlayerOptions);
        }

        public float GetVolume(EAudioCategory category)
        {
            return AudioPlayerOptions.AudioCategoryVolumeMap[category];
        }

        public bool IsMuted(EAudioCategory category)
        {
            // An exact comparison, so only a volume of exactly 0 counts as muted.
            return GetVolume(category) == 0;
        }

        #endregion

        #region Sound manipulation

        /// <summary>
        /// Fades from the handle's current unscaled volume to targetVolume over duration. With
        /// stopOnFinish the sound stops at the end instead of keeping the target volume. An unknown
        /// handle returns before any sweep starts.
        /// </summary>
        public void SweepAudioVolume(AudioPlayerHandle handle, float targetVolume, float duration, bool stopOnFinish = false)
        {
            var audioSource = GetAudio(handle);
            if (audioSource == null)
            {
                return;
            }

            if (stopOnFinish)
            {
                sweepAudioHandleSet.Add(handle);
            }

            // The sweep reports each step to the private SweepAudioVolume overload, passing the
            // handle, the new value and a finished flag.
            new LinearFloatSweep<AudioPlayerHandle>(SweepAudioVolume, handle, handle.Volume, targetVolume, duration, 0.2f).StartFadeOut();
        }

        public void SetAudioTrackPosition(AudioPlayerHandle handle, float time)
        {
            var audioSource = GetAudio(handle);
            if (audioSource == null)
            {
                return;
            }
            
            // A time beyond the clip length is rejected with a warning; a time equal to the length
            // is accepted.
            if (audioSource.clip.length < time)
            {
                LOGGER.LogWarning("Trying to set track position which is higher than the clip length! AudioClip {0}", audioSource.clip.name);
                return;
            }
            
            audioSource.time = time;
        }

        public float GetAudioTrackPosition(AudioPlayerHandle handle)
        {
            var audioSource = GetAudio(handle);
            if (audioSource == null)
            {
                // A stopped or unknown handle reads as position 0.
                return 0f;
            }

            return audioSource.time;
        }

        /// <summary>
        /// Used to set volume for more specific (multiple) playing sounds.
        /// Gets the audio by given <paramref name="handle"/> and sets the new volume.
        /// 
        /// Use <see cref="SetVolume"/> to change the volume of the <see cref="EAudioCategory"/>
        /// </summary>
        public void SetAudioVolume(AudioPlayerHandle handle, float newVolume)
        {
            var audioSource = GetAudio(handle);
            if (audioSource == null)
            {
                return;
            }

            // Stored on the handle so that SetVolume later rescales from this value rather than
            // from the original definition volume.
            handle.Volume = newVolume;
            audioSource.volume = newVolume * GetAudioVolumeModifier(handle.Category);
        }
        
        private void SweepAudioVolume(AudioPlayerHandle handle, float newVolume, bool finished)
        {
            // Only the finished step of a sweep started with stopOnFinish stops the sound. Every
            // other step applies the volume, including the last step of an unmarked sweep.
            if (finished && sweepAudioHandleSet.Contains(handle))
            {
                // The mark is removed before stopping so that stopped handles do not pile up in
                // the set.
                sweepAudioHandleSet.Remove(handle);

                StopSound(handle);
            }
            else
            {
                SetAudioVolume(handle, newVolume);
            }
        }

        private AudioSource GetAudio(AudioPlayerHandle handle)
        {
            if(handle == null)
            {
                LOGGER.LogWarning("Trying to get audio with null handle!");
                return null;
            }
            AudioSource audioSource = null;
            // TryGetValue leaves null for a handle that is not registered.
            activeAudioSources.TryGetValue(handle, out audioSource);
            return audioSource;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Example: Effect 0.5 with master 0.8 gives 0.4; for All itself the master is not applied
        /// twice, so All at 0.8 gives 0.8.
        /// </summary>
        private float GetAudioVolumeModifier(EAudioCategory category)
        {
            //Category volume + clamped master volume (if category is AudioCategory.All it is only the master volume)
            return AudioPlayerOptions.AudioCategoryVolumeMap[category] *
                   (category == EAudioCategory.All ? 1f : AudioPlayerOptions.AudioCategoryVolumeMap[EAudioCategory.All]);
        }

        #endregion

        /// <summary>
        /// Listener of StopAllSoundSignal. Pending finish timers later find their handles gone and
        /// do nothing.
        /// </summary>
        private void StopAllSounds()
        {
            foreach (KeyValuePair<AudioPlayerHandle, AudioSource> audioPlayerHandleAndSource in activeAudioSources)
            {
                var audioSource = audioPlayerHandleAndSource.Value;
                audioSource.Stop();
                audioSourcePool.Pool(audioSource);
            }

            // Clearing happens after the loop because a Dictionary cannot be modified while it is
            // being enumerated.
            activeAudioSources.Clear();
        }

        private void OnSoundFinished(AudioPlayerHandle handle)
        {
            StopSound(handle);
        }
    }
}
