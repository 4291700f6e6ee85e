/*
 * Loads the top player list for the leaderboard tab. When registered, it shows the loading overlay
 * and sends GetTopPlayerListBackendRequest. On success, each BackendFriend is converted with
 * NetworkParser and handed to the widget. On failure, the error is logged and the overlay is
 * hidden.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Galbezo.Network.Requests;
using Galbezo.Scripts.Logger;

namespace _SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs {
	public class LeaderboardTabPanelController : AWidgetController<LeaderboardTabPanel> {
		private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(LeaderboardTabPanelController));
        #region ### P R O T E C T E D - M E T H O D S ###
		protected override void RegisterAtWidget(LeaderboardTabPanel widget) {
			base.RegisterAtWidget(widget);
			widget.SetLoadingOverlay(true);
			// OnLoadError is passed to SendRequest and is also used in Catch.
			ABackendRequest<GetTopPlayerListBackendRequest>.SendRequest<BackendFriendList>(false, OnLoadError).Then(delegate(BackendFriendList result) {
				OnTopPlayerResponse(result);
			}).Catch(delegate(Exception exception) {
				OnLoadError(exception);
			});
		}
        #endregion
        #region ### P R I V A T E - M E T H O D S ###
		private void OnTopPlayerResponse(BackendFriendList playerList) {
			// Returns with a warning if no widget is bound when the response arrives.
			if (Widget == null) {
				LOGGER.LogWarning("Widget == null, OnTopPlayerResponse");
				return;
			}
			Widget.SetLoadingOverlay(false);
			// A null or empty result hides the overlay but leaves the existing list unchanged.
			if (playerList == null || playerList.friendList == null || playerList.friendList.Count == 0) {
				return;
			}
			LOGGER.LogInfo("Received top {0} players ", new object[] { playerList.friendList.Count });
			List<Friend> friendList = new List<Friend>();
			foreach (BackendFriend item in playerList.friendList) {
				friendList.Add(NetworkParser.ParseBackendFriend(item));
			}
			Widget.SetLeaderBoardList(friendList);
		}
		private void OnLoadError(Exception exception) {
			// Logs only the message; the overlay is hidden only if a widget is still bound.
			LOGGER.LogError(exception.Message);
			if (Widget != null) {
				Widget.SetLoadingOverlay(false);
			}
		}
        #endregion
	}
}
