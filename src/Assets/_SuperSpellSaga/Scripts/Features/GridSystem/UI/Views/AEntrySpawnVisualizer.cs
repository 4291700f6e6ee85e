/*
 * Plays the flight of a newly spawned grid entry from a start point to its cell, then a closing
 * effect, and returns the object to the grid projector's spawner pool. Visualize prepares the
 * trail and visuals, waits for the animator to reach its move state, and moves along a curve. It
 * then hands off to ShowSpawnEffect, which waits for the Hidden state before pooling. The generic
 * subclass ties each visualizer to one attachment type and routes visual setup to a typed
 * override.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets.GameToolBox.UnityUtilities.Animation.AnimationEvents;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Animation.AnimationEvents;
using UnityUtilities.Components;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public abstract class AEntrySpawnVisualizer : MonoBehaviour
    {
        [SerializeField]
        private RandomCurveTransformMover mover;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Transform trailContainer;
        [SerializeField]
        private float moveDuration = 0.25f;

        public abstract Type AttachmentType { get; }

        public virtual IEnumerator Visualize(IGridEntry entry, Vector3 startPosition, Vector3 targetPosition)
        {
            // Trails left from earlier use of this pooled object are removed before the trail for
            // the entry's mana type is created.
            trailContainer.DestroyChildren();
            Instantiate(entry.Attachment.ManaType.SpawnTrail, trailContainer);
            SetupVisuals(entry);
            transform.position = startPosition;
            // Scale is reset because the instance is reused from a pool.
            transform.localScale = Vector3.one;
            // Mirrors the curve when moving right: a target x of 300 from a start x of 100 gives
            // -1. Leftward or straight vertical moves give 1.
            mover.NormalScale = targetPosition.x > startPosition.x ? -1 : 1;
            animator.SetTrigger(States.Show);
            // Waits on animator layer 0, so the move starts only once the show animation has
            // handed over to MoveToTarget.
            yield return new WaitForAnimationStateEnter(animator, States.MoveToTarget, 0);
            yield return mover.StartMove(transform, startPosition, targetPosition, moveDuration);
            // Started as its own coroutine, so a caller yielding on Visualize resumes when the
            // move ends, not when the effect finishes.
            StartCoroutine(ShowSpawnEffect());
        }

        protected abstract void SetupVisuals(IGridEntry entry);

        protected virtual IEnumerator ShowSpawnEffect()
        {
            animator.SetTrigger("TargetReached");
            yield return new WaitForAnimationStateEnter(animator, States.Hidden, 0);
            Pool();
        }

        private void Pool()
        {
            // Stops any of this object's coroutines that are still running before it goes back to
            // the pool.
            StopAllCoroutines();
            GlobalContext.GetModel<IGridModel>().GridProjector.Spawner.Pool(this);
        }

        /// <summary>
        /// Animator hashes are computed once and reused rather than hashed from strings on each
        /// call.
        /// </summary>
        private static class States
        {
            public static readonly int Preview = Animator.StringToHash("Preview");
            public static readonly int Show = Animator.StringToHash("Show");
            public static readonly int MoveToTarget = Animator.StringToHash("MoveToTarget");
            public static readonly int Hidden = Animator.StringToHash("Hidden");
        }
    }

    public abstract class AEntrySpawnVisualizer<T> : AEntrySpawnVisualizer where T : class, IGridEntryAttachment
    {
        /// <summary>
        /// Reports T, the attachment type this visualizer handles.
        /// </summary>
        public sealed override Type AttachmentType
        {
            get { return typeof(T); }
        }

        protected sealed override void SetupVisuals(IGridEntry entry)
        {
            // An attachment of another type leaves the visuals as they were; the typed setup only
            // runs on a match.
            T attachment = entry.Attachment as T;
            if (attachment != null)
            {
                SetupVisuals(attachment);
            }
        }

        protected abstract void SetupVisuals(T attachment);
    }
}
