/*
 * Dialog context that opens MainDialog on Shop. When CurrencyToShow is set, it also scrolls to the
 * matching currency pack.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main {
	public class ShowShopMainDialogContext : IDialogContext {
		public CurrencyDefinition CurrencyToShow {
			get;
			set;
		}
	}
}
