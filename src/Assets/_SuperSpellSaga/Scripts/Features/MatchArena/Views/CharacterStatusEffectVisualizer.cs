/*
 * Plays a status effect's visuals through an Animator: an IsActive bool holds the lasting state,
 * and Buff, Debuff and Break triggers play only if their inspector flag is set. The isActive field
 * mirrors the bool, so repeated Activate calls write it only once.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views
{
    public class CharacterStatusEffectVisualizer : MonoBehaviour, ICharacterStatusEffectVisualizer
    {
        private const string IsActiveBool = "IsActive";
        private const string BreakTrigger = "Break";
        private const string BuffTrigger = "Buff";
        private const string DebuffTrigger = "Debuff";

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private bool hasBuff;

        [SerializeField]
        private bool hasDebuff;

        [SerializeField]
        private bool hasBreak;

        private bool isActive;

        /// <summary>
        /// Writes the bool only on the inactive-to-active change.
        /// </summary>
        public void Activate()
        {
            if (isActive == false)
            {
                isActive = true;
                animator.SetBool(IsActiveBool, true);
            }
        }

        public void ShowBuff()
        {
            if (hasBuff == true)
            {
                animator.SetTrigger(BuffTrigger);
            }
        }

        public void ShowDebuff()
        {
            if (hasDebuff == true)
            {
                animator.SetTrigger(DebuffTrigger);
            }
        }

        /// <summary>
        /// Always writes false, even when already inactive, so it also resets a state changed
        /// elsewhere.
        /// </summary>
        public void Deactivate()
        {
            animator.SetBool(IsActiveBool, false);
            isActive = false;
        }

        /// <summary>
        /// Clears the active state like Deactivate, then adds the Break trigger only if this effect
        /// has that animation.
        /// </summary>
        public void Break()
        {
            isActive = false;
            animator.SetBool(IsActiveBool, false);

            if (hasBreak == true)
            {
                animator.SetTrigger(BreakTrigger);
            }
        }
    }
}
