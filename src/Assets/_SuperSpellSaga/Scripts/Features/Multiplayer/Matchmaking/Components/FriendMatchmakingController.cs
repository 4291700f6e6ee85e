/*
 * Matches the local player with chosen friends instead of strangers. Configure must supply the
 * friend list before matchmaking starts, because the status broadcast and the room info both read
 * it. When exactly one friend is chosen, the broadcast status carries that friend's tag, and each
 * side checks the other's tag during role selection. ChooseMatchmakingRole gives opposite roles to
 * two searching friends by comparing their friend bonus time, and otherwise picks a role at random
 * that is mostly client. The hooks for attempt start and for no chosen role are empty, so the
 * timeout below is the only pacing step this controller adds.
 */
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Services;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Helper;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components
{
    public class FriendMatchmakingController : AbstractMatchmakingController
    {
        /// <summary>
        /// Null until Configure is called, and OnMatchmakingStarted reads its Count without a
        /// check.
        /// </summary>
        private List<Friend> friends;

        public void Configure(List<Friend> friends)
        {
            this.friends = friends;
        }

        protected override void OnMatchmakingStarted()
        {
            // With a single friend, that friend's tag becomes this player's status message, which
            // ChooseMatchmakingRole on the friend's side reads.
            GlobalContext
                .GetSignal<ChangeClientOnlineStatusSignal>()
                .Dispatch(ChatModel.PlayerStatus.LOOKING_FOR_FRIENDLYFIGHT, friends.Count == 1 ? friends[0].Tag : null);
        }

        protected override AbstractRoomInfo GetRoomInfo()
        {
            // The room info is built from the game mode, the player's own tag and the chosen
            // friends.
            return new FriendlyMatchRoomInfo(gameMode, GlobalContext.GetModel<IGameState>().Profile.PublicProfile.Tag, friends);
        }

        protected override Role ChooseMatchmakingRole()
        {
            Friend playerProfile = GlobalContext.GetModel<IGameState>().Profile.PublicProfile;
            bool found = false;
            bool isMaster = true;

            var chatService = GlobalContext.GetService<ChatService>();
            foreach (Friend friend in chatService.GetFriendWithStatus(ChatModel.PlayerStatus.LOOKING_FOR_FRIENDLYFIGHT))
            {
                // The player's own entry can appear in the searching list and is skipped.
                if (string.Equals(playerProfile.Tag, friend.Tag))
                {
                    continue;
                }

                // An empty status message means the friend is not paired; a message that names
                // someone else means the friend is paired with another player.
                var friendStatus = GlobalContext.GetModel<IChatModel>().GetOnlineStatus(friend.Tag).statusMessage;

                //don't match if friend is synced with another friend
                if (!string.IsNullOrEmpty(friendStatus) && !string.Equals(friendStatus, playerProfile.Tag))
                {
                    continue;
                }

                // Equal bonus times decide nothing. If several friends differ, the last one in the
                // list sets the role. With a friend at 300 and the player at 120, this player
                // becomes master, and the friend, running the same comparison, becomes client.
                if (friend.FriendBonusTimeLeft.Value != playerProfile.FriendBonusTimeLeft.Value)
                {
                    //If Friend Bonus time left is higher "isMaster" should be "false", since the player with highest friend
                    //bonus time left needs to be a client
                    isMaster = (friend.FriendBonusTimeLeft.Value > playerProfile.FriendBonusTimeLeft.Value);
                    found = true;
                    Log("Pick role based on friend list. Master Role = " + isMaster);
                }
            }

            // Range(0, 8) returns 0 to 7, so the roll gives master 1 time in 8; an attempt count
            // divisible by 10, such as 0 or 10, also forces master.
            if (!found)
            {
                //Roles will be chosen randomly (mostly client)
                isMaster = UnityEngine.Random.Range(0, 8) <= 0 || attempt % 10 == 0;
                Log("Pick role randomly. Master Role = " + isMaster);
            }

            return isMaster ? Role.MASTER : Role.CLIENT;
        }

        protected override int GetPhotonViewId()
        {
            // A fixed view ID, distinct from the 127 and 129 used by the other controllers.
            return 128;
        }

        protected override void OnStartConnectToServer()
        {
            // A random start from 0 to 4 shifts which attempts fall on the attempt % 10 master
            // rule.
            attempt = UnityEngine.Random.Range(0, 5);
        }

        protected override void OnWaitingForPlayers()
        {
            // Players are given a random 2.5 to 4 seconds to arrive before the next attempt.
            StartCoroutine(RunMatchmakingAttempt(UnityEngine.Random.Range(2.5f, 4f), "OnWaitingForPlayers_Timeout"));
        }

        protected override void OnStartMatchmakingAttempt()
        {
            //All conditions are controlled by client and master
        }

        protected override void OnNoMatchmakingRoleChosen()
        {
            //All conditions are controlled by client and master
        }
    }
}
