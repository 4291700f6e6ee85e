/*
 * Animates a spell icon moving into a deck slot. StartAssigning puts the spell widget back at the
 * origin of its resting parent, shows the category icon and raises IsAssigning. AssignToSlot
 * reparents the icon to this widget, keeping its screen position, and tweens it to the slot. When
 * the tween completes, it runs the caller's callback, restores the parent and ends assigning.
 * EndAssigning can also be called on its own to cancel: it kills any running tween and clears both
 * animator flags.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Assets.Source.Prefabed;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class SpellAssignmentWidget : AWidget
    {
        [SerializeField] private Image categoryIcon;
        [SerializeField] private Animator animator;
        [SerializeField] private Ease moveEase;

        [SerializeField] private float moveDuration = 1f;
        [PrefabLink, SerializeField] private SpellWidget spellWidget;

        /// <summary>
        /// The spell widget's parent captured at initialization, where the icon rests between
        /// assignments.
        /// </summary>
        private Transform animatedSpellParent;

        private Tweener spellWidgetTweener;

        #region VIEW

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            animatedSpellParent = spellWidget.transform.parent;
        }

        #endregion

        public void StartAssigning(SpellVO spell)
        {
            // Setting worldPositionStays to false and zeroing the local position puts the icon at
            // its resting origin, even after an earlier move.
            spellWidget.transform.SetParent(animatedSpellParent, false);
            spellWidget.transform.localPosition = Vector3.zero;
            spellWidget.SetSpell(spell);
            categoryIcon.sprite = spell.SpellDefinition.Category.UiIcon;
            SetAssigning(true);
        }

        public void AssignToSlot(Vector3 slotPosition, Action completeCallback)
        {
            SetAssigAnimationRunning(true);
            // Kills any tween left from an earlier call so two moves never drive the transform at
            // once.
            KillSpellTweener();
            // Keeping world position on reparent stops the icon from jumping before the
            // world-space DOMove begins.
            spellWidget.transform.SetParent(transform, true);
            spellWidgetTweener = spellWidget.transform.DOMove(slotPosition, moveDuration).SetEase(moveEase).OnComplete(() => OnMoveCompleted(completeCallback));
        }

        private void OnMoveCompleted(Action completeCallback)
        {
            // The callback runs while the icon still sits at the slot, before it returns to its
            // resting parent and the flags reset.
            completeCallback.TryInvoke();
            spellWidget.transform.SetParent(animatedSpellParent, false);
            EndAssigning();
        }

        public void EndAssigning()
        {
            KillSpellTweener();
            SetAssigAnimationRunning(false);
            SetAssigning(false);
        }

        private void KillSpellTweener()
        {
            if (spellWidgetTweener != null)
            {
                spellWidgetTweener.Kill();
                spellWidgetTweener = null;
            }
        }

        private void SetAssigning(bool isAssigning)
        {
            animator.SetBool("IsAssigning", isAssigning);
        }

        private void SetAssigAnimationRunning(bool isRunning)
        {
            animator.SetBool("AssignAnimationRunning", isRunning);
        }
    }
}
