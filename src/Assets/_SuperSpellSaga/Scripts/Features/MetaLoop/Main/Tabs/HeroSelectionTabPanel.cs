/*
 * Hero tab panel: it wraps the hero list and keeps a badge on its tab button. UpdateBadge compares
 * current counts with a baseline kept in NotificationRuntimeState. The baseline is reset whenever
 * the button is set up or the tab gains focus. Calls with updateValue false only read it. Becoming
 * visible refreshes the list, and becoming invisible hides the current selection.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Notifications;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs {
	public class HeroSelectionTabPanel : LocalizedTabPanel {
		[SerializeField]
		private HeroListWidget heroList;

		public HeroListWidget HeroList {
			get {
				return heroList;
			}
		}

		/// <summary>
		/// The badge value is the total spell upgrade count plus the heroes unlocked since the
		/// baseline. Example: 2 upgrades, 5 unlocked now and a baseline of 4 give 3 when
		/// updateValue is false. With updateValue true the baseline becomes 5, so the value is 2.
		/// </summary>
		public void UpdateBadge(bool updateValue) {
			NotificationRuntimeState runtimeState = GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeState<NotificationRuntimeState>();
			int spellUpgradeCount = GlobalContext.GetService<CharacterService>().GetTotalSpellUpgradeCount();
			// Read before any overwrite, so the comparison below uses the previous stored count.
			int lastSpellUpgradeCount = runtimeState.LastSpellUpgradeCount;
			int value = GetUnlockedHeroCount();
			if (updateValue) {
				runtimeState.LastSpellUpgradeCount = spellUpgradeCount;
				runtimeState.UnlockedHeroCount = value;
			}
			int unlockedHeroCountDiff = value - runtimeState.UnlockedHeroCount;
			int badgeValue = spellUpgradeCount + unlockedHeroCountDiff;
			if (badgeValue > 0) {
				((BadgeTabBarButton)TabBarButton).SetBadgeText(new LocalizedNumber(badgeValue));
				// The badge bounces only when the tab is not focused and something counts as
				// changed. Changed means a stored unlocked count above 0, or more upgrades than
				// last stored.
				bool hasValueChanged = runtimeState.UnlockedHeroCount > 0 || spellUpgradeCount > lastSpellUpgradeCount;
				bool playBounceAnimation = !IsFocused && hasValueChanged;
				((BadgeTabBarButton)TabBarButton).SetBadgeVisible(true, playBounceAnimation);
			}
			else {
				((BadgeTabBarButton)TabBarButton).SetBadgeVisible(false, false);
			}
		}
		/// <summary>
		/// Counts the profile characters for which IsLocked() is false; an empty list gives 0.
		/// </summary>
		private int GetUnlockedHeroCount() {
			var characterList = GlobalContext.GetModel<IGameState>().Profile.Characters;
			int defaultHeroCount = 0;
			foreach (Character character in characterList) {
				if (!character.IsLocked()) {
					defaultHeroCount++;
				}
			}
			return defaultHeroCount;
		}
		protected override void SetupTabBarButton(TabBarButton button) {
			base.SetupTabBarButton(button);
			UpdateBadge(true);
		}
		protected override void OnBecomeFocused() {
			base.OnBecomeFocused();
			UpdateBadge(true);
		}
		protected override void OnBecomeInvisible() {
			base.OnBecomeInvisible();
			heroList.HideSelection();
		}
		protected override void OnBecomeVisible() {
			base.OnBecomeVisible();
			heroList.UpdateList();
			// Refreshes the list first so the scroll targets the current active hero.
			heroList.ScrollToActiveHero(0f);
		}
		public bool IsAnyHeroSelected() {
			return heroList.IsAnyHeroSelected();
		}
		public void SetScrollable(bool isScrollable) {
			heroList.SetScrollable(isScrollable);
		}
	}
}
