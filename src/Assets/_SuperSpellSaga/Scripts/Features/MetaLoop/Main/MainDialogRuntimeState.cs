/*
 * Remembers MainDialog's last focused tab between openings. When nothing has been saved, it falls
 * back to Map.
 */
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main {
	public class MainDialogRuntimeState : IRuntimeState {
		public EMainDialogTabs ActiveTab = EMainDialogTabs.Map;
	}
}
