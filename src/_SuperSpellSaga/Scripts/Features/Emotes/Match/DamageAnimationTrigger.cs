/*
 * Plays a hit animation trigger, and optionally a hit sound, when a player in the match takes or
 * blocks damage. The component listens to PlayerReceivedDamageSignal and SpellBlockedSignal from
 * Start until OnDestroy. Each event must pass a side filter and a damage threshold before
 * TriggerAnimation runs. TriggerAnimation and EvaluateDamage are virtual, and
 * DistancedDamageAnimationTrigger overrides TriggerAnimation to delay it.
 */
namespace _SuperSpellSaga.Scripts.Features.Emotes.Match {
    using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
    using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
    using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Signals;
    using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Services;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
    using CodeStage.AntiCheat.ObscuredTypes;
    using GameUtilities.Communication.Registries.impl;
    using Galbezo.Scripts.Logger;
    using System;
    using UnityEngine;
    using Object = UnityEngine.Object;

    public class DamageAnimationTrigger : MonoBehaviour {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(DamageAnimationTrigger));

        [SerializeField] private string parameterName;
        [SerializeField] private Animator animator;
        [SerializeField] private AAudioProvider audioProvider;
        /// <summary>
        /// Set while a hit sound is within its 0.2 second window; further sounds are suppressed
        /// during that time.
        /// </summary>
        private bool audioPlaying;

        /// <summary>
        /// Compared against the result of SpellCalculationService.NormalizeDamage; the inspector
        /// limits it to 0 through 100.
        /// </summary>
        [SerializeField] [Range(0, 100)] private int minimalNormalizedDamage = 50;
        [SerializeField] private bool reactToLocalPlayer = true;
        [SerializeField] private bool reactToOpponent = true;

        private void Start() {
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().AddListener(OnPlayerReceivedDamage);
            GlobalContext.GetSignal<SpellBlockedSignal>().AddListener(OnSpellBlocked);
        }
        private void OnDestroy() {
            GlobalContext.GetSignal<PlayerReceivedDamageSignal>().RemoveListener(OnPlayerReceivedDamage);
            GlobalContext.GetSignal<SpellBlockedSignal>().RemoveListener(OnSpellBlocked);
        }

        public virtual void TriggerAnimation(SuperSpellPlayer target) {
            if (animator == null) {
                return;
            }
            // SetTrigger is called only once the Animator is initialized; otherwise the hit is
            // dropped.
            if (animator.isInitialized) {
                animator.SetTrigger(parameterName);
            }
        }

        protected virtual bool EvaluateDamage(SuperSpellPlayer target, ObscuredInt damage) {
            ObscuredInt normalizedDamage = GlobalContext.GetService<SpellCalculationService>().NormalizeDamage(target, damage);
            // The threshold is inclusive: with the default 50, a normalized damage of exactly 50
            // triggers and 49 does not.
            return normalizedDamage >= minimalNormalizedDamage;
        }

        private void OnSpellBlocked(DamageBlockVO blockVo) {
            // Blocked spells are judged by their original damage, so a fully blocked heavy hit
            // still plays the animation, though without a sound.
            if (DoReactToPlayer(blockVo.DamageVo.Target) && EvaluateDamage(blockVo.DamageVo.Target, blockVo.OriginalDamage)) {
                TriggerAnimation(blockVo.DamageVo.Target);
            }
        }

        private void OnPlayerReceivedDamage(PlayerDamageVO damageVo) {
            if (DoReactToPlayer(damageVo.Target) && EvaluateDamage(damageVo.Target, damageVo.SourceDamage)) {
                TriggerAnimation(damageVo.Target);

                // perform hit sound if exists

                if (audioProvider != null) {
                    // Returning here only skips the sound; the animation was already triggered
                    // above.
                    if (audioPlaying) {
                        return;
                    }

                    var audioService = GlobalContext.GetService<AudioPlayerService>();
                    audioService.PlaySound(audioProvider.GetAudioClip(), false);
                    audioPlaying = true;
                    // The timer clears the flag after 0.2 seconds, so at most one hit sound starts
                    // per window.
                    GlobalContext.GetService<TimerService>().AddTimer(() => {
                        audioPlaying = false;
                    }, 0.2f);
                }
            }
        }

        private bool DoReactToPlayer(SuperSpellPlayer player) {
            // && binds tighter than ||, so this reads (local and reactToLocalPlayer) or (opponent
            // and reactToOpponent). For example, an opponent is ignored when reactToOpponent is
            // false.
            return (bool)player.IsLocalPlayer && reactToLocalPlayer || (!(bool)player.IsLocalPlayer && reactToOpponent);
        }
    }
}
