/*
 * Carries the currency and the required amount that BuyCurrencyDialog reads in OnOpen. The amount
 * becomes a parameter of the dialog's description text.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.BuyCurrency
{
    public class BuyCurrencyDialogContext : IDialogContext
    {
        public CurrencyDefinition Currency;
        public int RequiredAmount;

        public BuyCurrencyDialogContext(CurrencyDefinition currency, int requiredAmount)
        {
            Currency = currency;
            RequiredAmount = requiredAmount;
        }
    }
}
