/*
 * Starts the first map slot's quest for the active character and follows it through the server's
 * confirmation, its countdown, the push reminder for its end, and a reload from the server. The
 * OneSignal subscription state is static: the test sets it before the game starts and resets it in
 * finally. The posted notification list is cleared first, so Single finds only this quest's
 * reminder.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Start
{
    public class QuestTests
    {
        [Fact]
        public void StartedQuestIsConfirmedCountsDownSchedulesItsReminderAndIsRestoredByTheNextLogin()
        {
            // the device is subscribed to push notifications
            var push = OneSignal.GetPermissionSubscriptionState().subscriptionStatus;
            push.subscribed = true;
            push.userId = "push-1";
            OneSignal.PostedNotifications.Clear();
            try
            {
                using (var start = new GameStart())
                {
                    var profile = start.LoadPlayer();
                    var quest = profile.MapSlots[0].ActiveMapReward;
                    Assert.Equal(MapReward.ERewardStates.NotStarted, quest.GetState());

                    GlobalContext.GetSignal<StartQuestSignal>().Dispatch(quest, new List<Character> { profile.ActiveCharacter });
                    // TimeLeft is already 600 at dispatch, before any Run, so the countdown starts
                    // without waiting for the server.
                    Assert.Equal(600, quest.TimeLeft);
                    start.Run(3f);

                    Assert.True(quest.ReceivedFromServer);
                    Assert.Equal(MapReward.ERewardStates.Running, quest.GetState());
                    // 600 seconds less the 3 run is 597, and the range allows one second either
                    // way.
                    Assert.InRange(quest.TimeLeft, 596, 598);
                    Assert.Same(quest, profile.GetRunningQuest(profile.ActiveCharacter));
                    // the reminder for the quest's end is posted, and the push service's refusal is let pass
                    var reminder = Assert.Single(OneSignal.PostedNotifications);
                    // The reminder is addressed to the push id set at the start of the test.
                    Assert.Equal(new[] { "push-1" }, (List<string>)reminder["include_player_ids"]);
                    // The reminder is due between 590 and 600 seconds from now: the quest's
                    // remaining time, with slack for the seconds already run.
                    Assert.InRange(DateTime.Parse((string)reminder["send_after"]) - DateTime.UtcNow, TimeSpan.FromSeconds(590), TimeSpan.FromSeconds(600));

                    // the server kept the start: the next login restores the running quest
                    GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                    start.Run(1f);
                    var restored = profile.MapSlots[0].ActiveMapReward;
                    // The reload builds a new MapReward object from the server's data, yet it is
                    // still running and still the character's running quest.
                    Assert.NotSame(quest, restored);
                    Assert.Equal(MapReward.ERewardStates.Running, restored.GetState());
                    Assert.Same(restored, profile.GetRunningQuest(profile.ActiveCharacter));
                }
            }
            finally
            {
                // Resetting in finally leaves later tests with an unsubscribed device even when an
                // assert fails.
                push.subscribed = false;
                push.userId = null;
            }
        }
    }
}
