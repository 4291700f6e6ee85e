/*
 * When an instance of the currency bar prefab is created, hands it the currency definitions
 * configured on this component.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.PrefabLinkSetups;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Helpers
{
    public class CurrencyBarSetup : APrefabInstanceSetup<CurrencyBarWidget>
    {
        /// <summary>
        /// Passed to the widget as-is, in Inspector order.
        /// </summary>
        [SerializeField] private CurrencyDefinition[] currencies;

        protected override void OnPrefabInstantiated(CurrencyBarWidget component)
        {
            component.SetCurrencies(currencies);
        }
    }
}
