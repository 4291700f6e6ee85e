/*
 * Sets up a tab's bar button with a LocalizedText built from titleKey and the serialized icon.
 * Subclasses that override SetupTabBarButton call the base method to keep this.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs {
	public class LocalizedTabPanel : TabPanel {
		[SerializeField]
		private string titleKey;
		[SerializeField]
		private Sprite icon;
		protected override void SetupTabBarButton(TabBarButton button) {
			base.SetupTabBarButton(button);
			button.Setup(new LocalizedText(titleKey), icon);
		}
	}
}
