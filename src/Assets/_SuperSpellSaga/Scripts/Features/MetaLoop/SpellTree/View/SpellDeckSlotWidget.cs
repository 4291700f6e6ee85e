/*
 * One deck slot built around a SpellWidget. Its spell, category, click callback and refresh all
 * pass through that inner widget. Highlight and ClearHighlight set the animator flags for
 * assignment mode and for whether the slot's spell matches a category.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.Serialization;
using Assets.Source.Prefabed;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class SpellDeckSlotWidget : AWidget
    {
        [SerializeField]
        private Animator animator;
        [PrefabLink, SerializeField]
        private SpellWidget spellWidget;

        public SpellVO Spell { get { return this.SpellWidget.Spell; } }
        /// <summary>
        /// Null when the slot is empty.
        /// </summary>
        public SpellCategoryDefinition Category { get { return Spell != null ? Spell.SpellDefinition.Category : null; } }
        public SpellWidget SpellWidget {  get { return spellWidget;  } }

        public void Highlight(SpellCategoryDefinition spellCategory)
        {
            animator.SetBool("IsAssigning", true);

            // Every slot enters assignment mode, but only slots holding a spell of the same
            // category are marked assignable; empty slots never are.
            bool highlight = Spell != null && Spell.SpellDefinition.Category == spellCategory;
            animator.SetBool("IsAssignable", highlight);
        }

        public void ClearHighlight()
        {
            // Also stops any coroutines running on this slot before leaving assignment mode.
            StopAllCoroutines();
            animator.SetBool("IsAssigning", false);
        }

        public void SetClickCallback(Action callback)
        {
            this.SpellWidget.SetClickCallback(callback);
        }

        public void SetSpell(SpellVO spell)
        {
            this.SpellWidget.SetSpell(spell);
        }

        public void UpdateUI()
        {
            this.SpellWidget.UpdateUI();
        }
    }
}
