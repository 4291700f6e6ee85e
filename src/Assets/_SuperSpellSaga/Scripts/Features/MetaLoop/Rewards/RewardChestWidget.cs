/*
 * Drives a chest animator through an integer "State" parameter whose values come from
 * EChestStates. DropReward fires the drop trigger and waits until the animation calls
 * Event_SpawnReward, so callers can spawn the reward at the right moment.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class RewardChestWidget : AWidget
    {
        private enum EChestStates
        {
            /// <summary>
            /// The enum values are written directly into the "State" parameter, so they must match
            /// the animator's transition conditions.
            /// </summary>
            Hidden = -1,
            Locked = 0,
            Closed = 1,
            Open = 2,
            Empty = 3,
        }

        [SerializeField] private Transform dropPivot;
        [SerializeField] private Animator animator;

        private bool waitingForDropEvent;

        public Transform DropPivot => dropPivot;

        public void Hide()
        {
            SetState(EChestStates.Hidden);
            // Update(0) applies the hidden state at once instead of on the next frame.
            animator.Update(0);
        }

        public void Spawn(bool locked)
        {
            // Moving through Hidden first, and applying it with Update(0), means the animator
            // always enters Locked or Closed freshly from Hidden.
            SetState(EChestStates.Hidden);
            animator.Update(0f);
            SetState(locked ? EChestStates.Locked : EChestStates.Closed);
        }

        public void Open()
        {
            SetState(EChestStates.Open);
        }

        public void SetEmpty()
        {
            SetState(EChestStates.Empty);
        }

        public IEnumerator DropReward()
        {
            animator.SetTrigger("DropReward");

            waitingForDropEvent = true;

            // The coroutine keeps yielding each frame until Event_SpawnReward clears the flag.
            while (waitingForDropEvent)
            {
                yield return null;
            }
        }

        private void SetState(EChestStates state)
        {
            animator.SetInteger("State", (int)state);
        }

        /// <summary>
        /// Clearing the flag ends the wait loop in DropReward.
        /// </summary>
        private void Event_SpawnReward()
        {
            waitingForDropEvent = false;
        }
    }
}
