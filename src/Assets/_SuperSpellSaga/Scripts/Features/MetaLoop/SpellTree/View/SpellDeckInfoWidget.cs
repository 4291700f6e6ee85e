/*
 * Info panel for the spell deck. It sets its description to one fixed localized text at
 * initialization.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class SpellDeckInfoWidget : AWidget
    {
        [SerializeField]
        private RectTransform layoutContainer;

        [SerializeField]
        private LocalizedTextComponent descriptionTxt;
        
        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            descriptionTxt.SetText(new LocalizedText("label_categoryDescription_spellTree"));
            // The new text can change the panel's size, so the container is marked for a layout
            // rebuild.
            LayoutRebuilder.MarkLayoutForRebuild(layoutContainer);
        }
    }
}
