/*
 * Binds a language row to the global localization signals. Pressing the row dispatches a
 * ChangeLanguageSignal carrying the row's language code. Each LanguageChangedSignal re-checks
 * whether the row's culture is the current one and sets the highlight. Registration assigns the
 * callback, subscribes and syncs at once; unregistration clears the callback and unsubscribes.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Dialogs
{
	public class LanguageSelectionWidgetController : AWidgetController<LanguageSelectionWidget>
	{
		protected override void RegisterAtWidget(LanguageSelectionWidget widget)
		{
			base.RegisterAtWidget(widget);
			widget.SelectCallback = OnLanguageSelected;
			GlobalContext.GetSignal<LanguageChangedSignal>().AddListener(UpdateSelection);
			// Syncs the highlight now instead of waiting for the next LanguageChangedSignal.
			UpdateSelection();
		}

		protected override void UnregisterFromWidget(LanguageSelectionWidget widget)
		{
			base.UnregisterFromWidget(widget);
			widget.SelectCallback = null;
			GlobalContext.GetSignal<LanguageChangedSignal>().RemoveListener(UpdateSelection);
		}

		private void OnLanguageSelected()
		{
			GlobalContext.GetSignal<ChangeLanguageSignal>().Dispatch(base.Widget.Language.languageCode);
		}

		private void UpdateSelection()
		{
			global::SmartLocalization.SmartCultureInfo currentLanguage = GlobalContext.GetService<LocalizationService>().GetCurrentLanguage();
			base.Widget.SetIsSelect(currentLanguage == base.Widget.Language);
		}
	}
}
