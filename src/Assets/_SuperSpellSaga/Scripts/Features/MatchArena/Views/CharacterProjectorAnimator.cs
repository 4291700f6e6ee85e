/*
 * Wraps the character's Animator behind named calls: GetHit and Victory triggers plus IsCasting,
 * FinishCast and IsActiveSpellRunning booleans. The parameter names are hashed once with
 * StringToHash, and those names must match the parameters in the Animator controller.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchArena.Views
{
    public class CharacterProjectorAnimator : MonoBehaviour
    {
        private static readonly int FinishCastBool = Animator.StringToHash("FinishCast");
        private static readonly int IsCastingBool = Animator.StringToHash("IsCasting");
        private static readonly int IsActiveSpellBool = Animator.StringToHash("IsActiveSpellRunning");
        private static readonly int VictoryTrigger = Animator.StringToHash("Victory");
        private static readonly int GetHitTrigger = Animator.StringToHash("GetHit");

        [SerializeField]
        private Animator animator;

        public bool IsCasting => animator.GetBool(IsCastingBool);

        public void TriggerGetHit()
        {
            animator.SetTrigger(GetHitTrigger);
        }

        public void TriggerVictory()
        {
            animator.SetTrigger(VictoryTrigger);
        }

        /// <summary>
        /// Both booleans are written on every call, so passing false for showFinishAnimation resets
        /// FinishCast each time.
        /// </summary>
        public void SetCasting(bool isCasting, bool showFinishAnimation)
        {
            animator.SetBool(IsCastingBool, isCasting);
            animator.SetBool(FinishCastBool, showFinishAnimation);
        }

        public void SetActiveSpellRunning(bool isRunning)
        {
            animator.SetBool(IsActiveSpellBool, isRunning);
        }
    }
}
