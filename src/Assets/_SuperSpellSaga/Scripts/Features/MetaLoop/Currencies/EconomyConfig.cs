/*
 * Config asset holding the soft, hard and stage-point currency definitions. When bound, it builds
 * a CurrencyService from them and registers it with the binder, so the service only exists after
 * Bind runs.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using GameUtilities.Communication.Registries.api;
using UnityEngine;
using UnityUtilities.Communication;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies
{
    [CreateAssetMenu(fileName = "Config_Economy", menuName = "SuperSpellSaga/Configuration/Economy Config", order = 10)]
    public class EconomyConfig : AConfigDefinition
    {
        #region Fields

        [SerializeField]
        private CurrencyDefinition softCurrency;

        [SerializeField]
        private CurrencyDefinition hardCurrency;

        [SerializeField]
        private CurrencyDefinition stagePointsCurrency;

        #endregion

        public override void Bind(IBinder binder)
        {
            // Argument order must stay soft, hard, stage points to match the constructor. A field
            // left empty in the inspector is passed as null, and GetCurrencyDefinition then
            // returns null for that type.
            CurrencyService currencyService = new CurrencyService(softCurrency, hardCurrency, stagePointsCurrency);
            binder.BindService(currencyService);
        }
    }
}
