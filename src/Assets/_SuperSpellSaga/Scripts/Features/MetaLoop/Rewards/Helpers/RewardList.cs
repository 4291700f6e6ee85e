/*
 * Gives access to the reward slot transforms and moves the animator to a layout state named after
 * the reward count.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards.Helpers
{
    public class RewardList : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private Transform[] containers;

        /// <summary>
        /// Starts at 1, so an early SetRewardCount(1) returns without playing anything.
        /// </summary>
        private int currentAmount = 1;

        public Transform GetContainer(int index)
        {
            // An out-of-range index returns null instead of throwing.
            return index >= 0 && index < containers.Length ? containers[index] : null;
        }

        public void SetRewardCount(int amount, bool animate)
        {
            if (currentAmount == amount)
            {
                return;
            }

            currentAmount = amount;
            
            // For example, an amount of 3 plays the state "RewardList_3" on layer 0.
            var stateName = "RewardList_" + amount;

            if (animate)
            {
                animator.Play(stateName, 0, 0);
            }
            else
            {
                // Normalized time 1 jumps to the end of the state, and Update(0) applies that pose
                // in the same frame. The animated branch starts from time 0 instead.
                animator.Play(stateName, 0, 1);
                animator.Update(0);
            }
        }
    }
}
