/*
 * Delays the inherited hit animation in proportion to the distance between this object and the
 * damaged player's arena position.
 */
namespace _SuperSpellSaga.Scripts.Features.Emotes.Match {
    using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
    using Assets._SuperSpellSaga.Scripts.Features.MatchArena.Services;
    using GameUtilities.Communication.Registries.impl;
    using System.Collections;
    using UnityEngine;

    public class DistancedDamageAnimationTrigger : DamageAnimationTrigger {
        [SerializeField] private float distanceDelayMultiplier = 1f;

        public override void TriggerAnimation(SuperSpellPlayer target) {
            // Unity cannot start coroutines on an inactive object, so while it is inactive the hit
            // is skipped.
            if (gameObject.activeInHierarchy) {
                StartCoroutine(PerformAnimation(target));
            }
        }

        private IEnumerator PerformAnimation(SuperSpellPlayer target) {
            var matchArena = GlobalContext.GetService<MatchArenaService>();
            Vector3 characterPosition = matchArena.GetPlayerPosition(target);
            float distanceToTarget = Vector3.Distance(transform.position, characterPosition);

            // For example, a distance of 4 units with a multiplier of 0.5 waits 2 seconds before
            // the base trigger runs.
            float delay = distanceToTarget * distanceDelayMultiplier;
            yield return new WaitForSeconds(delay);
            base.TriggerAnimation(target);
        }
    }
}
