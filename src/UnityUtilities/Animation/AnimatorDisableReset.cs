/*
 * Records each animator layer's current state when initialized. When the component is disabled, it
 * plays those recorded states from their start and rebinds the animator, provided the animator is
 * still initialized at that moment.
 */
using UnityEngine;

namespace UnityUtilities.Animation
{
    [RequireComponent(typeof(Animator))]
    public class AnimatorDisableReset : MonoBehaviour
    {
        private Animator animator;
        private int[] startStates;

        private void Awake()
        {
            Initialize();
        }

        public void Initialize()
        {
            // This guard lets Initialize be called before Awake without recording twice, because
            // start states are captured only on the first call that finds no cached animator.
            if (animator == null)
            {
                animator = GetComponent<Animator>();
                startStates = new int[animator.layerCount];

                for (int i = 0; i < startStates.Length; i++)
                {
                    startStates[i] = animator.GetCurrentAnimatorStateInfo(i).shortNameHash;
                }
            }
        }

        private void OnDisable()
        {
            if (animator == null)
            {
                return;
            }

            if (animator.isInitialized)
            {
                for (int i = 0; i < startStates.Length; i++)
                {
                    // A normalized time of 0 restarts each recorded state from its beginning, on
                    // the layer it was recorded from.
                    animator.Play(startStates[i], i, 0);
                }

                animator.Rebind();
            }
            else
            {
                // An animator that is no longer initialized cannot be played back. The warning
                // says this component has to be disabled before the Animator for the reset to
                // work.
                Debug.LogWarning(
                    "Animator is not initialized! This component must be placed over the animator component to be disabled first!");
            }
        }
    }
}
