/*
 * Plays a second device against the same server through two request classes that report the user
 * id "player-2": one logs that player in, the other posts a match win under the match reward
 * request's id. The leaderboard, friend bonus and add-friend tests reach the social tab with
 * pointer clicks and read rows, timers and toasts from its widgets. The add-friend test also
 * watches the ids that the chat client tries to connect with, cleared before the scene is built,
 * to see the chat retrying to reach the friend.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Social.Friends;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using ExitGames.Client.Photon.Chat;
using Galbezo.Network;
using Galbezo.Network.Connection;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class SocialTabTests
    {
        /// <summary>The login of another player's device.</summary>
        private sealed class OtherDeviceLogin : GetUserDataBackendRequest
        {
            /// <summary>
            /// Only the user id is overridden, so everything else about this request comes from
            /// GetUserDataBackendRequest.
            /// </summary>
            public override string UserId
            {
                get { return "player-2"; }
            }
        }

        /// <summary>The won match that another player's device reports.</summary>
        private sealed class OtherDeviceMatchWin : ASuperSpellBackendRequest<OtherDeviceMatchWin>
        {
            /// <summary>
            /// The request reuses GetMatchRewardBackendRequest's id, is sent by POST and reports
            /// "player-2" as its user.
            /// </summary>
            public override string RequestId => GetMatchRewardBackendRequest.ID;

            public override EHttpMethodType MethodType => EHttpMethodType.POST;

            public override string UserId => "player-2";
        }

        [Fact]
        public void LeaderboardIsOrderedByProgressAfterTheOtherPlayerWinsAMatch()
        {
            using (var menu = new MenuScene())
            {
                // another player's device logs in to the same server after the player, and wins a match
                string otherTag = null;
                // The other player's tag is caught from the reply's Then callback, for the row
                // order assert below.
                GlobalContext.GetService<IBackendConnetion>().SendRequest<BackendUser>(new OtherDeviceLogin()).Then(user => otherTag = user.tag);
                // The result names "player-2" as winner, so the win counts for the other device
                // and not for the local player.
                OtherDeviceMatchWin.SendRequest<BackendRewardResult>(new BackendMatchResult { winnerId = "player-2" }, false, OtherDeviceMatchWin.DefaultExceptionHandler);
                menu.Start.Run(1f);
                menu.Load();

                var social = menu.Foreground<MainDialog>().GetComponentInChildren<SocialTabPanel>();
                ((IPointerClickHandler)social.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                // Passing true includes inactive objects, so the leaderboard panel is found before
                // its tab has been clicked.
                var leaderboard = social.GetComponentsInChildren<LeaderboardTabPanel>(true).Single();
                ((IPointerClickHandler)leaderboard.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);

                // the winner leads with the 50 stage points won, the player has none yet
                var cells = leaderboard.GetComponentsInChildren<LeaderboardListCellRenderer>();
                // Rows run from most progress down: the winner first, the local player second.
                Assert.Equal(new[] { otherTag, (string)menu.Profile.PlayerTag }, cells.Select(cell => cell.CellData.Friend.Tag));
                Assert.Equal(new[] { "50", "0" }, cells.Select(cell => cell.GetComponentsInChildren<TMP_Text>().Single(text => text.name == "StagePoints").text));
            }
        }

        [Fact]
        public void FriendBonusTimerCountsDownWhileTheServerKeepsAnswering()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var main = menu.Foreground<MainDialog>();
                var social = main.GetComponentInChildren<SocialTabPanel>();
                ((IPointerClickHandler)social.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                var bonus = social.GetComponentInChildren<FriendBonusWidget>();

                // the player collects the friend bonus, whose hour then runs down
                Tap(bonus, "Collect");
                menu.Start.Run(3f);
                // The pattern fixes the minutes at 59 but accepts any seconds.
                Assert.Matches("^59m [0-9]+s$", bonus.GetComponentsInChildren<TMP_Text>().Single(text => text.name == "Timer").text);
                // then the shop's idle reward, which the server answers while the timer runs
                main.ShowTab(EMainDialogTabs.Shop);
                menu.Start.Run(1f);
                Tap(main, "IdleReward");
                menu.Start.Run(2f);

                // the bonus's 10 coins and the idle reward's 25
                Assert.Equal(535, (int)menu.Profile.SoftCurrency);
            }
        }

        [Fact]
        public void FriendIsAddedByTagThroughTheOfflineServerAndTheOwnTagIsRefusedAndTheChatTriesToReachTheFriend()
        {
            // ConnectingUserIds is static, so entries left by earlier tests are cleared before
            // this test counts them.
            ChatClient.ConnectingUserIds.Clear();
            using (var menu = new MenuScene())
            {
                // another player's device logs in to the same server
                string friendTag = null;
                GlobalContext.GetService<IBackendConnetion>().SendRequest<BackendUser>(new OtherDeviceLogin()).Then(user => friendTag = user.tag);
                menu.Start.Run(1f);
                // This profile is taken before Load and used for every later check.
                var profile = menu.Profile;
                menu.Load();
                var toasts = new List<string>();
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(toast => toasts.Add(toast.MessageLocaKey));

                var social = menu.Foreground<MainDialog>().GetComponentInChildren<SocialTabPanel>();
                ((IPointerClickHandler)social.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                var friends = social.GetComponentInChildren<FriendTabPanel>();
                Tap(friends, "AddByTag");
                menu.Start.Run(1f);
                var dialog = menu.Foreground<AddFriendDialog>();
                var tagInput = dialog.GetComponentInChildren<TMP_InputField>();
                var add = dialog.GetComponentsInChildren<Button>().Single(button => button.name == "Add");

                // The player's own tag goes first; it must be refused with a toast and add no
                // friend.
                tagInput.text = profile.PlayerTag;
                add.onClick.Invoke();
                menu.Start.Run(1f);
                // the chat connects once at login, and with no friend to reach it tries no more
                Assert.Equal(new[] { (string)profile.PlayerTag }, ChatClient.ConnectingUserIds);
                tagInput.text = friendTag;
                add.onClick.Invoke();
                menu.Start.Run(2f);

                Assert.Equal(new[] { "Cannot add yourself!" }, toasts);
                // the list holds the player's own public profile and the new friend
                var friend = Assert.Single(profile.Friends.Value, f => f.Tag == friendTag);
                // Two entries: the player's own public profile plus the new friend.
                Assert.Equal(2, profile.Friends.Value.Count);
                var cell = Assert.Single(friends.GetComponentsInChildren<FriendListCellRenderer>(), c => c.CellData.Friend == friend);
                // the chat keeps trying to connect, to tell the friend; the friend shows offline
                Assert.True(ChatClient.ConnectingUserIds.Count > 2);
                Assert.All(ChatClient.ConnectingUserIds, id => Assert.Equal((string)profile.PlayerTag, id));
                Assert.Equal(ChatModel.PlayerStatus.OFFLINE, GlobalContext.GetModel<IChatModel>().GetOnlineStatus(friend.Tag).status);
                // With includeInactive set, the Offline marker is found even when hidden, so its
                // own activeSelf decides the assert.
                Assert.True(cell.GetComponentsInChildren<RectTransform>(true).Single(t => t.name == "Offline").gameObject.activeSelf);
            }
        }
    }
}
