using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Galbezo.Network.Connection;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Meta
{
    public class SocialTabTests
    {
        /// <summary>The login of another player's device.</summary>
        private sealed class OtherDeviceLogin : GetUserDataBackendRequest
        {
            public override string UserId
            {
                get { return "player-2"; }
            }
        }

        [Fact]
        public void FriendIsAddedByTagThroughTheOfflineServerAndTheOwnTagIsRefused()
        {
            using (var menu = new MenuScene())
            {
                // another player's device logs in to the same server
                string friendTag = null;
                GlobalContext.GetService<IBackendConnetion>().SendRequest<BackendUser>(new OtherDeviceLogin()).Then(user => friendTag = user.tag);
                menu.Start.Run(1f);
                var profile = menu.Profile;
                menu.Load();
                var toasts = new List<string>();
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(toast => toasts.Add(toast.MessageLocaKey));

                var social = menu.Foreground<MainDialog>().GetComponentInChildren<SocialTabPanel>();
                ((IPointerClickHandler)social.TabBarButton.GetComponent<Button>()).OnPointerClick(new PointerEventData(EventSystem.current));
                menu.Start.Run(1f);
                var friends = social.GetComponentInChildren<FriendTabPanel>();
                friends.GetComponentsInChildren<Button>().Single(button => button.name == "AddByTag").onClick.Invoke();
                menu.Start.Run(1f);
                var dialog = menu.Foreground<AddFriendDialog>();
                var tagInput = dialog.GetComponentInChildren<TMP_InputField>();
                var add = dialog.GetComponentsInChildren<Button>().Single(button => button.name == "Add");

                tagInput.text = profile.PlayerTag;
                add.onClick.Invoke();
                menu.Start.Run(1f);
                tagInput.text = friendTag;
                add.onClick.Invoke();
                menu.Start.Run(1f);

                Assert.Equal(new[] { "Cannot add yourself!" }, toasts);
                // the list holds the player's own public profile and the new friend
                var friend = Assert.Single(profile.Friends.Value, f => f.Tag == friendTag);
                Assert.Equal(2, profile.Friends.Value.Count);
                Assert.Contains(friend, friends.GetComponentsInChildren<FriendListCellRenderer>().Select(cell => cell.CellData.Friend));
            }
        }
    }
}
