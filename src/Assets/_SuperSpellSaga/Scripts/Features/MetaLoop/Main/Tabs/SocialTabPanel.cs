/*
 * Social tab page that builds its sub-tabs from prefabs and keeps a badge on its own tab bar
 * button in step with the friend bonus. InitializeWidget instantiates each prefab into a
 * TabBarController, focuses the first tab and subscribes to the profile's FriendBonusTimeLeft.
 * Every change then recomputes the badge, and DestroyWidget removes that subscription.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
	public class SocialTabPanel : LocalizedTabPanel
	{
		#region Editor Parameters

		[SerializeField]
		private TabView tabView;

		[SerializeField]
		private TabBar tabBar;

		[SerializeField]
		private LocalizedTabPanel[] panelPrefabs;

		#endregion

		#region Fields

		private TabBarController tabBarController;

		#endregion

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			this.tabBarController = new TabBarController(this.tabView, this.tabBar);

			foreach (TabPanel panelPrefab in panelPrefabs)
			{
				// Tabs are added in array order, so index 0 passed to SetFocusedTab below is the
				// first prefab.
				this.tabBarController.AddTab(Instantiate(panelPrefab));
			}

			this.tabBarController.SetFocusedTab(0);

			var profile = GlobalContext.GetModel<IGameState>().Profile;
			profile.PublicProfile.FriendBonusTimeLeft.Subscribe(this.OnFriendBonusTimeLeftChanged);
		}

		protected override void DestroyWidget()
		{
			base.DestroyWidget();
			var profile = GlobalContext.GetModel<IGameState>().Profile;
			profile.PublicProfile.FriendBonusTimeLeft.Unsubscribe(this.OnFriendBonusTimeLeftChanged);
		}

		protected override void SetupTabBarButton(TabBarButton button)
		{
			base.SetupTabBarButton(button);
			// Refreshing here gives the badge its state as soon as the button is set up, before
			// any time-left change arrives.
			this.UpdateBadge();
		}

		private void UpdateBadge()
		{
			var profile = GlobalContext.GetModel<IGameState>().Profile;
			int badgeValue = 0;

			// FriendBonus reward badge
			if (profile.PublicProfile.FriendBonusTimeLeft.Value <= 0)
			{
				badgeValue++;
			}

			// The tab bar button must be a BadgeTabBarButton, or this cast throws.
			var badgeButton = (BadgeTabBarButton)this.TabBarButton;

			if (badgeValue > 0)
			{
				badgeButton.SetBadgeText(new LocalizedNumber(badgeValue));
				badgeButton.SetBadgeVisible(true, true);
			}
			else
			{
				badgeButton.SetBadgeVisible(false, false);
			}
		}

		#region Event Handlers

		private void OnFriendBonusTimeLeftChanged(int prevTimeLeft, int newTimeLeft)
		{
			this.UpdateBadge();
		}

		#endregion
	}
}
