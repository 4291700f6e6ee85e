/*
 * Shows a spell category header: its icon, its localized name and a gradient that fades from the
 * category colour to transparent. The category is kept for callers to read back.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class SpellTreeCategoryWidget : AWidget
    {
        [SerializeField]
        private Image categoryIcon;
        [SerializeField]
        private LocalizedTextComponent categoryNameTxt;
        [SerializeField]
        private UIGradient headerGradient;

        public SpellCategoryDefinition Category { get; private set; }

        public void SetCategory(SpellCategoryDefinition category)
        {
            Category = category;
            categoryIcon.sprite = category.UiIcon;
            categoryNameTxt.SetText(new LocalizedText(category.CategoryName));
            var color = category.Color;
            headerGradient.StartColor = color;
            // Color is a struct, so changing alpha on this copy leaves StartColor opaque. For
            // example, a category colour of (1, 0, 0, 1) gives an end colour of (1, 0, 0, 0).
            color.a = 0f;
            headerGradient.EndColor = color;
        }
    }
}
