/*
 * Leaderboard tab panel. Its controller feeds it the player list and toggles its loading overlay,
 * which starts hidden. Selecting the tab runs the base focus handling, and the panel stays active
 * only while selected.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs {
	public class LeaderboardTabPanel : LocalizedTabPanel {
		[SerializeField]
		private LeaderboardListWidget leaderboardList;
		[SerializeField]
		private GameObject loadingGameObject;
        #region ### P R O T E C T E D - M E T H O D S ###
		protected override void InitializeWidget() {
			base.InitializeWidget();
			// Hidden until a controller calls SetLoadingOverlay(true).
			loadingGameObject.SetActive(false);
		}
		protected override void DestroyWidget() {
			base.DestroyWidget();
		}
		public void SetLeaderBoardList(List<Friend> friendList) {
			leaderboardList.SetPlayers(friendList);
		}
		public void SetLoadingOverlay(bool enable) {
			loadingGameObject.SetActive(enable);
		}
		#endregion
		protected override void SetupTabBarButton(TabBarButton button) {
			base.SetupTabBarButton(button);
			button.OnSelected += OnSelected;
		}
        #region ### P R I V A T E - M E T H O D S ###
		/// <summary>
		/// Runs for both selection and deselection; the GameObject mirrors isSelected.
		/// </summary>
		protected void OnSelected(bool isSelected) {
			base.OnBecomeFocused();
			gameObject.SetActive(isSelected);
		}
        #endregion
	}
}
