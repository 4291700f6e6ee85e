/*
 * Covers the profile dialog opened from the map tab. One test passes 1f / 15f to Load so that the
 * profile tap comes while the main dialog is still opening, then closes the profile and expects
 * the same main dialog back in front and visible. The other renames the player through the name
 * dialog and checks that an empty name is refused with a toast. It also checks that the new name
 * shows in both the profile and the map's player widget, and reloads the player data to confirm
 * the name was kept.
 */
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.PlayerProfile;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SetPlayerName;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class PlayerProfileTests
    {
        [Fact]
        public void ProfileTappedWhileTheMainDialogIsStillOpeningLeavesTheMainDialogShownOnceTheProfileCloses()
        {
            using (var menu = new MenuScene())
            {
                menu.Load(1f / 15f);
                var main = menu.Foreground<MainDialog>();

                // the player taps the profile button before the main dialog's opening is over
                Tap(main.GetComponentInChildren<MapTabPanel>(), "PlayerProfile");
                menu.Start.Run(1f);
                Tap(menu.Foreground<PlayerProfileDialog>(), "Close");
                menu.Start.Run(1f);

                // Assert.Same requires the very same instance, not a newly opened main dialog.
                Assert.Same(main, menu.Dialogs.GetForegroundDialog());
                Assert.True(main.IsVisible);
            }
        }

        [Fact]
        public void NameChangedFromTheProfileOnTheMapIsKeptForTheNextLoginAndAnEmptyNameIsRefused()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var toasts = new List<string>();
                // Every toast key is kept in order, so the list assert below also proves that no
                // other toast was raised.
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(toast => toasts.Add(toast.MessageLocaKey));
                var widget = menu.Foreground<MainDialog>().GetComponentInChildren<PlayerInfoWidget>().GetComponentInChildren<TextMeshProUGUI>();
                Assert.Equal((string)menu.Profile.PlayerName, widget.text);
                Tap(menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>(), "PlayerProfile");
                menu.Start.Run(1f);
                var profile = menu.Foreground<PlayerProfileDialog>();
                var texts = profile.GetComponentsInChildren<TextMeshProUGUI>();
                // The Name text is held and read again after the rename, so it must be updated in
                // place.
                var name = texts.Single(text => text.name == "Name");
                Assert.Equal((string)menu.Profile.PlayerName, name.text);
                Assert.Equal("#" + menu.Profile.PlayerTag, texts.Single(text => text.name == "Tag").text);

                // the player types a new name in the name dialog, then tries an empty one
                Tap(profile, "SetName");
                menu.Start.Run(1f);
                var dialog = menu.Foreground<SetPlayerNameDialog>();
                var input = dialog.GetComponentInChildren<TMP_InputField>();
                input.text = "Merlin";
                Tap(dialog, "Apply");
                menu.Start.Run(1f);
                // The empty name is applied in the same dialog, which is still in front after the
                // first apply.
                input.text = "";
                Tap(dialog, "Apply");
                menu.Start.Run(1f);
                Tap(dialog, "Close");
                menu.Start.Run(1f);

                Assert.Equal(new[] { "Player name updated!", "label_invalidPlayerName" }, toasts);
                // Once the name dialog is closed, the profile dialog is back in front.
                Assert.Same(profile, menu.Dialogs.GetForegroundDialog());
                Assert.Equal("Merlin", name.text);
                Assert.Equal("Merlin", widget.text);
                // the server kept the name: the next login brings it back
                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                menu.Start.Run(1f);
                Assert.Equal("Merlin", (string)menu.Profile.PlayerName);
            }
        }
    }
}
