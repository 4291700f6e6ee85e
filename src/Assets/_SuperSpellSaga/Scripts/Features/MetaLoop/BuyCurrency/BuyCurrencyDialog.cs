/*
 * Dialog about one currency that fills its header, description, large icon and decorative tint
 * from a BuyCurrencyDialogContext. InitializeView subscribes the two button handlers. OnOpen reads
 * the context on each opening and stores the currency. The shop button later forwards that
 * currency so the main dialog is opened with it. Cancel only requests that the dialog close.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets.Source.Prefabed;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency
{
    public class BuyCurrencyDialog : ADialog
    {
        [SerializeField] private LocalizedTextComponent headerTxt;
        [SerializeField] private LocalizedTextComponent descriptionTxt;
        [SerializeField] private Image currencyIcon;
        [SerializeField, PrefabLink] private BaseButton visitShopButton;
        [SerializeField, PrefabLink] private BaseButton cancelButton;
        [SerializeField] private Image[] coloredDeco;

        /// <summary>
        /// Set in OnOpen and read by OnVisitShop, so the shop button relies on OnOpen having run
        /// first.
        /// </summary>
        private CurrencyDefinition currency;

        protected override void InitializeView()
        {
            base.InitializeView();

            visitShopButton.ClickCallback += OnVisitShop;
            cancelButton.ClickCallback += OnCancel;
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            var context = this.GetContext<BuyCurrencyDialogContext>();
            currency = context.Currency;
            foreach (var image in coloredDeco)
                image.color = currency.Color;

            currencyIcon.sprite = currency.LargeIcon;
            headerTxt.SetText(new LocalizedText(currency.NotEnoughHeaderKey));
            // The required amount is passed as a parameter of the localization key. For example,
            // needing 50 inserts 50 into the description text.
            descriptionTxt.SetText(new LocalizedText(currency.NotEnoughDescriptionKey, context.RequiredAmount));
        }

        private void OnVisitShop()
        {
            // Closes the dialogs in front of MainDialog and hands it a ShowShopMainDialogContext
            // naming the stored currency.
            dialogController.CloseDialogsInFront(typeof(MainDialog), true, 
                new ShowShopMainDialogContext { CurrencyToShow = currency});
        }

        private void OnCancel()
        {
            RequestClose();
        }
    }
}
