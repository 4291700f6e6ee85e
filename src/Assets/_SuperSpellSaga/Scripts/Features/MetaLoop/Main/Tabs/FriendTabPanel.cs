/*
 * Tab panel for friends and Facebook. The connect button is shown only while the player's profile
 * has no Facebook id. A waiting indicator is shown between the adding-friends start and finish
 * signals. Five signal listeners are attached in InitializeWidget and detached in DestroyWidget.
 * Profile updates, Facebook id changes, friend list updates and becoming visible all funnel into
 * OnUpdateFacebookStatus.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Facebook;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Native;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs {
	public class FriendTabPanel : LocalizedTabPanel {
		[SerializeField]
		private FriendListWidget friendList;
		[SerializeField]
		private RectTransform facebookConnectButton;
		[SerializeField]
		private GameObject facebookWaitingGameObject;
        #region ### P R O T E C T E D - M E T H O D S ###
		protected override void InitializeWidget() {
			base.InitializeWidget();
			// Every listener added here has a matching RemoveListener in DestroyWidget; keep the
			// two lists in step.
			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnProfileUpdated);
			GlobalContext.GetSignal<FacebookIdUpdatedSignal>().AddListener(OnUpdateFacebookStatus);
			GlobalContext.GetSignal<UpdateFacebookFriendsSignal>().AddListener(OnUpdateFacebookFriends);
			GlobalContext.GetSignal<AddingFacebookFriendsSignal>().AddListener(OnAddingFacebookFriends);
			GlobalContext.GetSignal<AddingFacebookFriendsFinishedSignal>().AddListener(OnAddingFacebookFriendsFinished);
			UpdateFacebookConnectButton();
		}
		private void OnAddingFacebookFriends() {
			facebookWaitingGameObject.SetActive(true);
		}
		private void OnAddingFacebookFriendsFinished() {
			facebookWaitingGameObject.SetActive(false);
		}
		/// <summary>
		/// The friend list itself is not used; only the connect button is re-checked.
		/// </summary>
		private void OnUpdateFacebookFriends(List<FacebookFriend> friends) {
			UpdateFacebookConnectButton();
		}
		/// <summary>
		/// Reads the profile from the game state model. If the profile or its PublicProfile is
		/// null, the button is left as it is.
		/// </summary>
		private void UpdateFacebookConnectButton() {
			PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
			if (playerProfile != null && playerProfile.PublicProfile != null) {
				OnUpdateFacebookStatus(playerProfile.PublicProfile.FacebookId);
			}
		}
		protected override void DestroyWidget() {
			base.DestroyWidget();
			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnProfileUpdated);
			GlobalContext.GetSignal<FacebookIdUpdatedSignal>().RemoveListener(OnUpdateFacebookStatus);
			GlobalContext.GetSignal<UpdateFacebookFriendsSignal>().RemoveListener(OnUpdateFacebookFriends);
			GlobalContext.GetSignal<AddingFacebookFriendsSignal>().RemoveListener(OnAddingFacebookFriends);
			GlobalContext.GetSignal<AddingFacebookFriendsFinishedSignal>().RemoveListener(OnAddingFacebookFriendsFinished);
		}
		private void OnUpdateFacebookStatus(string facebookId) {
			// A null or empty id counts as not connected, so the button is shown.
			facebookConnectButton.gameObject.SetActive(string.IsNullOrEmpty(facebookId));
		}
		#endregion
		public void UserActionFacebookLogin() {
			GlobalContext.GetSignal<FacebookLoginSignal>().Dispatch();
		}
		protected override void OnBecomeVisible() {
			UpdateFacebookConnectButton();
		}
		/// <summary>
		/// The base call keeps the localized title and icon, then selection changes are routed to
		/// OnSelected.
		/// </summary>
		protected override void SetupTabBarButton(TabBarButton button) {
			base.SetupTabBarButton(button);
			button.OnSelected += OnSelected;
		}
        #region ### P R I V A T E - M E T H O D S ###
		private void OnProfileUpdated(PlayerProfileVO profile) {
			// Takes the id from the profile carried by the signal instead of reading the model.
			OnUpdateFacebookStatus(profile.PublicProfile.FacebookId);
		}

		/// <summary>
		/// Runs the base focus handling on both selection and deselection. The panel's GameObject
		/// is active only while selected.
		/// </summary>
		protected void OnSelected(bool isSelected) {
			base.OnBecomeFocused();
			gameObject.SetActive(isSelected);
		}
        #endregion
	}
}
