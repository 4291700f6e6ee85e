/*
 * Reward cell for a currency. SetupShow looks up the currency definition for the reward type
 * through the global CurrencyService, sets the icon and starts the amount text at 0.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards
{
    public class CurrencyRewardCell : RewardCell
    {
        [SerializeField]         private Image                icon;
        [SerializeField]         private LocalizedTextComponent amountTxt;
        private                  LocalizedRewardAmount        amountText;

        protected override void SetupShow(IReward reward)
        {   
            base.SetupShow(reward);
            CurrencyDefinition currencyDefinition = GlobalContext.GetService<CurrencyService>().GetCurrencyDefinition(reward.RewardType);
            this.icon.sprite = currencyDefinition.Icon;
            amountText      = new LocalizedRewardAmount(0);
            amountTxt.SetText(amountText);
        }

        /// <summary>
        /// Changes the LocalizedRewardAmount created in SetupShow in place and refreshes the text,
        /// so SetupShow must run before the first SetAmount.
        /// </summary>
        public override void SetAmount(int amount)
        {
            amountText.SetAmount(amount);
            amountTxt.UpdateText();
        }
    }
}
