/*
 * The base cell that animates one reward. ShowReward prepares the cell, shows zero, plays "Show",
 * waits until that state is left, waits countUpDelay, then counts up to the reward amount.
 * ShowInstant stops running coroutines and jumps straight to the final amount in "Idle". ShowBonus
 * counts on from the stored amount. Subclasses render the reward through SetupShow and SetAmount.
 */
using System.Collections;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class RewardCell : MonoBehaviour
    {
        private static readonly int HiddenState = Animator.StringToHash("Hidden");
        private static readonly int ShowState = Animator.StringToHash("Show");
        private static readonly int IdleState = Animator.StringToHash("Idle");

        [SerializeField] private Transform particlePivot;
        [SerializeField] protected Animator animator;
        [SerializeField] private float countUpDuration = 0.5f;
        [SerializeField] private float countUpDelay = 0.2f;

        /// <summary>
        /// The last target amount, which ShowBonus uses as its starting point.
        /// </summary>
        private int amount;

        public Transform ParticlePivot => particlePivot;

        public void Hide()
        {
            animator.Play(HiddenState);
        }

        public IEnumerator ShowReward(Meta.Rewards.IReward reward, bool isBonus = false)
        {
            SetupShow(reward);
            SetAmount(0);

            animator.Play(ShowState);

            yield return new WaitForAnimationStateLeave(animator, ShowState);

            // The amount is stored only after the Show state has been left.
            amount = reward.Amount;

            yield return new WaitForSeconds(countUpDelay);

            // The count-up is started on this behaviour, so StopAllCoroutines in ShowInstant can
            // cancel it.
            yield return StartCoroutine(CountUp(isBonus, 0, amount));
        }

        public void ShowInstant(Meta.Rewards.IReward reward)
        {
            // Stops any running count-up so it cannot overwrite the amount set below.
            StopAllCoroutines();

            SetupShow(reward);
            amount = reward.Amount;
            SetAmount(reward.Amount);
            animator.Play(IdleState);
        }

        public IEnumerator ShowBonus(int bonusAmount)
        {
            yield return StartCoroutine(CountUp(true, amount, amount + bonusAmount));
        }

        private IEnumerator CountUp(bool isBonus, int startAmount, int endAmount)
        {
            if (isBonus)
            {
                // The bool is only set to true here.
                animator.SetBool("IsBonus", true);
            }

            SetAmount(startAmount);

            var duration = 0f;

            // For example, with start 0, end 100 and a duration of 0.5, a frame at 0.25 seconds
            // shows 50. A duration of 0 or less skips the loop entirely.
            while (duration < countUpDuration)
            {
                var showAmount = Mathf.RoundToInt(Mathf.Lerp(startAmount, endAmount, duration / countUpDuration));

                SetAmount(showAmount);

                yield return null;

                duration += Time.deltaTime;
            }

            // The loop can end short of the target on its last frame, so the exact end value is
            // set afterwards.
            SetAmount(endAmount);
        }

        protected virtual void SetupShow(Meta.Rewards.IReward reward)
        {
        }

        public virtual void SetAmount(int amount)
        {
            
        }
    }
}
