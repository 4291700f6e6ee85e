/*
 * Switches one bool parameter on and off at random intervals on every Animator under this object,
 * for as long as the component is enabled.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.AnimationSystem.Match {
    using System.Collections;
    using UnityEngine;

    public class RandomAnimationTrigger : MonoBehaviour {
        [SerializeField] private string parameterName;
        [SerializeField] private float minStartDelay;
        [SerializeField] private float maxStartDelay;
        [SerializeField] private float minDuration;
        [SerializeField] private float maxDuration;

        private Animator[] animators;

        private void OnEnable() {
            // Animators are gathered on each enable, including those on inactive children, so
            // children added since the last enable are picked up.
            CollectAnimators();
            StartCoroutine(PerformAnimation());
        }

        private IEnumerator PerformAnimation() {
            while (true) {
                // Random.Range with floats includes both ends; with min 2 and max 5, the wait
                // falls anywhere from 2 to 5 seconds.
                yield return new WaitForSeconds(Random.Range(minStartDelay, maxStartDelay));

                foreach (Animator animator in animators) {
                    animator.SetBool(parameterName, true);
                }

                yield return new WaitForSeconds(Random.Range(minDuration, maxDuration));

                foreach (Animator animator in animators) {
                    animator.SetBool(parameterName, false);
                }
            }
        }

        private void CollectAnimators() {
            this.animators = GetComponentsInChildren<Animator>(true);
        }
    }
}
