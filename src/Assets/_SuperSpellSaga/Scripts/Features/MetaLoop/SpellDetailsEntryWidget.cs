/*
 * A single pooled row in the spell details dialog. It shows an icon, an optional header and a
 * value text. It also has an info button that calls whatever callback was last stored with
 * `SetClickCallback` or `ShowInfoButton`. Rows with only one text hide the header and put that
 * text in the value slot. Each row gets its own random animator cycle offset when it is
 * initialized.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets.Source.Prefabed;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using Random = UnityEngine.Random;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SpellDetailsEntryWidget : AWidget
    {
        [SerializeField] private Animator animator;
        [FormerlySerializedAs("categoryIcon")]
        [SerializeField] private Image icon;

        [FormerlySerializedAs("categoryNameTxt")]
        [SerializeField] private LocalizedTextComponent headerTxt;
        [SerializeField] private LocalizedTextComponent valueTxt;

        [PrefabLink]
        [SerializeField] private BaseButton infoButton;
        /// <summary>
        /// This container is shown or hidden together with the info callback, by `ShowInfoButton`
        /// and `HideInfoButton`.
        /// </summary>
        [SerializeField] private GameObject clickButtonContainer;

        public GameObject ClickButtonContainer
        {
            get { return clickButtonContainer; }
        }

        private Action clickCallback;
        private SpellDetailsEntry entry;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();
            infoButton.ClickCallback += OnInfoButtonClicked;
            // A random offset between 0 and 1 per widget keeps rows built at the same time from
            // running their animation cycle in step.
            SetRandomCycleOffset();
        }

        public void SetClickCallback(Action callback)
        {
            // This stores the callback without changing whether the info button container is
            // shown.
            clickCallback = callback;
        }

        public void SetIcon(Sprite icon)
        {
            this.icon.sprite = icon;
        }

        public void SetText(ILocalizedText headerText, ILocalizedText valueText, bool wrapValueText = false)
        {
            headerTxt.gameObject.SetActive(true);
            headerTxt.SetText(headerText);
            valueTxt.SetText(valueText);
            // Word wrapping is off unless the caller asks for it.
            valueTxt.TextComponent.enableWordWrapping = wrapValueText;
        }

        public void SetText(ILocalizedText  headerText)
        {
            // The header is hidden and the single text goes into the value component. Wrapping is
            // turned off, so a row reused from a wrapped two-text row does not keep wrapping.
            headerTxt.gameObject.SetActive(false);
            valueTxt.TextComponent.enableWordWrapping = false;
            valueTxt.SetText(headerText);
        }

        public void ShowInfoButton(Action callback)
        {
            clickCallback = callback;
            // This shares the same callback field as `SetClickCallback`, so whichever call comes
            // last decides what a click does.
            clickButtonContainer.SetActive(true);
        }

        public void HideInfoButton()
        {
            clickCallback = null;
            clickButtonContainer.SetActive(false);
        }

        public void UpdateValueText(ILocalizedText  text)
        {
            valueTxt.SetText(text);
        }

        public void SetUpgradeable(bool isUpgradeable)
        {
            animator.SetBool("IsUpgradeable", isUpgradeable);
        }

        private void OnInfoButtonClicked()
        {
            clickCallback.TryInvoke();
        }

        private void SetRandomCycleOffset()
        {
            animator.SetFloat("CycleOffset", Random.Range(0f, 1f));
        }
    }  
}
