/*
 * Wraps a Photon Chat client. It connects under the local user's tag, publishes the local player's
 * status, registers friend tags and remembers the last status seen for each friend. The client
 * only processes traffic while UpdateService is pumped, which ChatService does from a timer.
 * Friend statuses are stored in friendStates and broadcast through
 * FriendOnlineStatusChangedSignal. Status and friend-list calls go out only while the client is
 * connected to the front end; a status set earlier is kept and sent by UpdateOnlineStatus later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Chat.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.Models
{
    public class ChatModel : IChatModel
    {
        /// <summary>
        /// These numeric values are sent by SetOnlineStatus and cast back in
        /// ChatService.OnStatusUpdate, so they must stay stable between clients.
        /// </summary>
        public enum PlayerStatus
        {
            OFFLINE = 0,
            MENU = 10,
            FIGHTING = 11,
            DECKBUILDING = 12,
            LOOKING_FOR_FRIENDLYFIGHT = 13,
        }
        
        private static readonly ObscuredString chatAppId = "YOUR_PHOTON_CHAT_APP_ID";

        private ObscuredString clientId;
        
        private ChatClient chatClient;
        
        /// <summary>
        /// Last known status per friend tag; cleared on each new connection.
        /// </summary>
        private readonly Dictionary<string, FriendOnlineStatusVo> friendStates = new Dictionary<string, FriendOnlineStatusVo>();

        /// <summary>
        /// Tags last passed to AddFriends, kept so they can be removed before a new list is added.
        /// </summary>
        private string[] currentFriendTags;

        private PlayerStatus currentStatus = PlayerStatus.MENU;
        private string currentStatusMessage = string.Empty;

        /// <summary>
        /// Time of the last friend registration; it sets the start of the 5-second window in
        /// SetFriendStatus.
        /// </summary>
        private float friendConnectTime;
        
        public void Init(ObscuredString localUserId, IChatClientListener listener)
        {
            Connect(localUserId, listener);
        }
       
        public void Dispose()
        {
            if (chatClient != null && chatClient.chatPeer != null)
            {
                chatClient.chatPeer.Disconnect();
            }
        }

        public FriendOnlineStatusVo GetOnlineStatus(string tag)
        {
            if (friendStates.ContainsKey(tag))
            {
                return friendStates[tag];
            }
            // Unknown tags read as offline with no message; the result is not stored.
            return new FriendOnlineStatusVo(tag, PlayerStatus.OFFLINE, PlayerStatus.OFFLINE, null);
        }

        /// <summary>
        /// For a friend not seen before, oldStatus is OFFLINE, unless the update arrives within 5
        /// seconds of registering friends; then it equals the new status. Example: friends
        /// registered at t=100 and a first update at t=103 gives old equal to new; at t=106 old is
        /// OFFLINE. The signal fires on every call, even when the status is unchanged.
        /// </summary>
        public void SetFriendStatus(string tag, PlayerStatus status, string statusMessage)
        {
            PlayerStatus oldStatus = PlayerStatus.OFFLINE;
            if (friendStates.ContainsKey(tag))
            {
                oldStatus = friendStates[tag].status;
                friendStates.Remove(tag);
            }
            else if (friendConnectTime + 5f > Time.realtimeSinceStartup)
            {
                oldStatus = status;
            }
            FriendOnlineStatusVo vo = new FriendOnlineStatusVo(tag, status, oldStatus, statusMessage);
            friendStates.Add(tag, vo);
            GlobalContext.GetSignal<FriendOnlineStatusChangedSignal>().Dispatch(vo);
        }

        public void UpdateService()
        {
            // Skipped until Connect has created a client that has left the Uninitialized state.
            if (chatClient != null && chatClient.State != ChatState.Uninitialized)
            {
                chatClient.Service();
            }
        }

        private void Connect(ObscuredString localUserId, IChatClientListener listener)
        {
            // A new connection is made only when there is no client or the old one is
            // Disconnected; a client in any other state, including one still connecting, is kept.
            if (chatClient != null && chatClient.State != ChatState.Disconnected)
            {
                return;
            }

            // Friend state is reset because the new session must register its friends again.
            currentFriendTags = null;
            chatClient = null;
            friendStates.Clear();

            clientId = localUserId;
            chatClient = new ChatClient(listener);
            chatClient.ChatRegion = "US";
            chatClient.Connect(chatAppId, GameVersion.PhotonVersion, new AuthenticationValues(clientId));
        }

        /// <summary>
        /// The status is stored even while offline so it can be sent once connected.
        /// </summary>
        public void SetClientStatus(PlayerStatus status, string statusMessage)
        {
            currentStatus = status;
            currentStatusMessage = statusMessage;
            UpdateOnlineStatus();
        }

        public void UpdateOnlineStatus()
        {
            if (IsConnectedAndReady())
            {
                chatClient.SetOnlineStatus((int) currentStatus, currentStatusMessage);
            }
        }

        public void UpdateFriendTags(List<string> friendTags)
        {
            // An empty list, or a call while the client is not ready, changes nothing, including
            // the tags already registered.
            if (friendTags.Count > 0 && IsConnectedAndReady())
            {
                if (currentFriendTags != null)
                {
                    chatClient.RemoveFriends(currentFriendTags);
                }
                friendConnectTime = Time.realtimeSinceStartup;                
                currentFriendTags = friendTags.ToArray();
                chatClient.AddFriends(currentFriendTags);
                
                // Dispatches the stored status, or offline, for every tag so listeners refresh
                // right away.
                foreach (var tag in friendTags)
                {
                    GlobalContext.GetSignal<FriendOnlineStatusChangedSignal>().Dispatch(GetOnlineStatus(tag));
                }
                
            }
        }

        public bool IsConnected()
        {
            // Also true while still connecting; IsConnectedAndReady requires the front-end
            // connection.
            return chatClient != null && chatClient.State != ChatState.Disconnected && chatClient.State != ChatState.Uninitialized;
        }
        
        public bool IsConnectedAndReady()
        {
            return chatClient != null && chatClient.State == ChatState.ConnectedToFrontEnd;
        }

        /// <summary>
        /// These two calls require Connect to have created chatClient; they do no null check.
        /// </summary>
        public void Subscribe(string[] rooms)
        {
            chatClient.Subscribe(rooms);
        }

        public void SendPrivateMessage(string user, string message)
        {
            chatClient.SendPrivateMessage(user, message, false);
        }
    }
}
