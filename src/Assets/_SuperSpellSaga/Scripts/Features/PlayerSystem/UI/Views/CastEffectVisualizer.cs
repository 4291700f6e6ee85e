/*
 * Plays a caster's casting effect. StartCasting sets the animator's IsCasting bool and may start a
 * sound from the serialized SpellAudioDefinition. FinishCasting clears the bool and stops that
 * sound when it repeats. When an animator is assigned, the object subscribes to the listener's
 * EventSignal and destroys its own game object when the signal fires.
 * CastEffectVisualizerController makes the start and finish calls.
 */
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents.Handlers;


namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views
{
    public class CastEffectVisualizer : MonoBehaviour
    {
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private AnimationStateEventListener animatorEventListener;

        [SerializeField]
        private SpellAudioDefinition castingAudio;

        /// <summary>
        /// Handle of the sound started in StartCasting, kept so that FinishCasting can stop a
        /// repeating sound and then clear the handle.
        /// </summary>
        private AudioPlayerHandle castingAudioHandle;

        private void Start()
        {
            if(animator != null)
            {
                animatorEventListener.EventSignal.AddListener(OnFinalStateFinished);
            }
        }

        protected virtual void OnFinalStateFinished()
        {
            Destroy(gameObject);
        }

        /// <summary>
        ///     Starts the cast visualization.
        /// </summary>
        public virtual void StartCasting()
        {
            SetIsCasting(true);
            if(castingAudio.AudioProvider != null)
            {
                AudioPlayerService audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
                castingAudioHandle = audioPlayerService.PlaySound(castingAudio.AudioProvider.GetAudioClip(), castingAudio.Repeat);
            }
            
        }

        /// <summary>
        ///     Ends the cast visualization.
        /// </summary>
        public virtual void FinishCasting()
        {
            SetIsCasting(false);

            // Only a repeating sound is stopped here; a non-repeating one is left to play out.
            if(castingAudioHandle != null && castingAudio.Repeat)
            {
                var audioPlayerService = GlobalContext.GetService<AudioPlayerService>();
                audioPlayerService.StopSound(castingAudioHandle);
                castingAudioHandle = null;
            }
        }

        #region animator

        protected void SetIsCasting(bool isCasting)
        {
            // The animator is optional; without one, the bool update is skipped.
            if (animator)
            {
                animator.SetBool("IsCasting", isCasting);
            }
        }
        #endregion
    }
}
