/*
 * Dialog context that tells MainDialog which tab to open on, overriding the saved tab.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main {
	public class MainDialogContext : IDialogContext {
		public EMainDialogTabs ActiveTab;
	}
}
