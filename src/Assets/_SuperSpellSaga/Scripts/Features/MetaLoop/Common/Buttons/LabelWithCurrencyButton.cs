/*
 * Label button that also shows a currency icon and a formatted amount. It drives an
 * AdvancedAnimator through the Interactable and IsPurchaseable booleans and an OnClick trigger.
 * SetCurrencyAndAmount simply applies both setters in turn.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Animation;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons
{
    public class LabelWithCurrencyButton : LabelButton
    {
        [SerializeField] private TextMeshProUGUI currencyLabel;
        [SerializeField] private Image currencyIcon;
        [SerializeField] private AdvancedAnimator animator;

        public void SetCurrency(CurrencyDefinition currency)
        {
            currencyIcon.sprite = currency.Icon;
        }

        public void SetAmount(int amount)
        {
            // The amount is formatted through LocalizedNumber before it reaches the text.
            currencyLabel.SetText(LocalizedNumber.Format(amount));
        }

        public void SetCurrencyAndAmount(CurrencyDefinition currency, int amount)
        {
            SetCurrency(currency);
            SetAmount(amount);
        }

        /// <summary>
        /// Overrides the base without calling it, so the Unity Button's interactable flag is left
        /// unchanged and only the animator parameter moves.
        /// </summary>
        public override void SetInteractable(bool isInteractable)
        {
            animator.SetBool("Interactable", isInteractable);
        }

        protected override void OnClick()
        {
            // The base runs first, so ClickCallback subscribers are notified before the click
            // trigger is set.
            base.OnClick();

            animator.SetTrigger("OnClick");
        }

        public void SetPurchaseable(bool isPurchaseable)
        {
            animator.SetBool("IsPurchaseable",isPurchaseable);
        }
    }
}
