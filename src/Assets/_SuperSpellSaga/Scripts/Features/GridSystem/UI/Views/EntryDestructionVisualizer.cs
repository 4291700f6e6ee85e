/*
 * Plays an entry's destruction. The object appears at a start point, waits for its move state,
 * travels to a target, and plays a closing animation that varies with the mini-grid flag. It then
 * returns itself to the grid projector's destroyer pool. Visualize restarts the sequence from the
 * beginning and returns a Coroutine that completes when the move does. The destruction animation
 * and pooling continue in a separate coroutine.
 */
using System.Collections;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents;
using UnityUtilities.Components;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class EntryDestructionVisualizer : MonoBehaviour
    {
        /// <summary>
        /// Set in the inspector and exposed read-only through ManaType.
        /// </summary>
        [SerializeField]
        private ManaDefinition manaType;
        [SerializeField]
        private ATransformMover mover;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private float moveDuration = 0.25f;

        public ManaDefinition ManaType
        {
            get { return manaType; }
        }

        public Coroutine Visualize(Vector3 startPosition, Vector3 targetPosition, bool isMiniGrid)
        {
            // Stops a sequence still running from a previous use, so two sequences do not drive
            // the same transform.
            StopAllCoroutines();
            return StartCoroutine(PerformMove(startPosition, targetPosition, isMiniGrid));
        }

        public IEnumerator PerformMove(Vector3 startPosition, Vector3 targetPosition, bool isMiniGrid)
        {
            transform.position = startPosition;
            animator.SetTrigger(States.Show);
            // Layer 0 is watched; the move begins once the show animation has entered
            // MoveToTarget.
            yield return new WaitForAnimationStateEnter(animator, States.MoveToTarget, 0);
            yield return mover.StartMove(transform, startPosition, targetPosition, moveDuration);
            StartCoroutine(PerformDestruction(isMiniGrid));
        }

        public IEnumerator PerformDestruction(bool isMiniGrid)
        {
            // Set before the trigger, so the transition it fires can already read the flag.
            animator.SetBool("IsMiniGrid", isMiniGrid);
            animator.SetTrigger("TargetReached");
            yield return new WaitForAnimationStateEnter(animator, States.Hidden, 0);
            // Pooling waits until the Hidden state has been entered.
            Pool();
        }

        public void Pool()
        {
            StopAllCoroutines();
            GlobalContext.GetModel<IGridModel>().GridProjector.Destroyer.Pool(this);
        }

        private static class States
        {
            public static readonly int Preview = Animator.StringToHash("Preview");
            public static readonly int Show = Animator.StringToHash("Show");
            public static readonly int MoveToTarget = Animator.StringToHash("MoveToTarget");
            public static readonly int Hidden = Animator.StringToHash("Hidden");
        }
    }
}
