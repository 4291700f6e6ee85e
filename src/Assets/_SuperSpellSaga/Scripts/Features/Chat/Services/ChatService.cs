/*
 * Drives the chat connection and listens to the chat client. After the first profile update it
 * starts a repeating timer that connects when needed and pumps the client, and it subscribes to
 * friend-list changes. Adding a friend sends a fixed notification message, queued until the client
 * is ready. Receiving that message triggers a backend poll and a friend reload, once per sender.
 * Incoming status updates go to the model; local status changes arrive through
 * ChangeClientOnlineStatusSignal.
 */
using Assets._SuperSpellSaga.Scripts.Facebook;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.PollService;
using Assets._SuperSpellSaga.Scripts.Features.Social.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using ExitGames.Client.Photon.Chat;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Communication.Services.api;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.Services
{
    public class ChatService : IService, IChatClientListener
    {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(ChatService));

        /// <summary>
        /// A private message waiting for the connection; the queue is flushed in OnConnected.
        /// </summary>
        public class QueuedPrivateMessage
        {
            public readonly string targetUser;
            public readonly string message;

            public QueuedPrivateMessage(string targetUser, string message)
            {
                this.targetUser = targetUser;
                this.message = message;
            }
        }

        private readonly ChatModel chatModel;

        private readonly System.Collections.Generic.List<QueuedPrivateMessage> queuedPrivateMessages = new System.Collections.Generic.List<QueuedPrivateMessage>();
        
        /// <summary>
        /// Senders whose notification already triggered a poll. Entries are never removed, so each
        /// sender triggers at most once for the service's lifetime.
        /// </summary>
        private readonly System.Collections.Generic.List<ObscuredString> handledPollRequestMessages = new System.Collections.Generic.List<ObscuredString>();

        /// <summary>
        /// Fixed payload used both to send and to recognise friend-added notifications.
        /// </summary>
        private static ObscuredString friendAddedNotificationMessage = "friendAddedNotification";

        public ChatService(ChatModel chatModel)
        {
            this.chatModel = chatModel;
        }

        public void Init()
        {
            PlayerProfileUpdatedSignal playerProfileUpdatedSignal = GlobalContext.GetSignal<PlayerProfileUpdatedSignal>();
            // AddListenerOnce makes the timer and friend subscriptions in OnPlayerProfileUpdated
            // get set up only once.
            playerProfileUpdatedSignal.AddListenerOnce(OnPlayerProfileUpdated);
            GlobalContext.GetSignal<ChangeClientOnlineStatusSignal>().AddListener(OnClientOnlineStatusChanged);
        }
        
        private void OnClientOnlineStatusChanged(ChatModel.PlayerStatus status, string message)
        {
            chatModel.SetClientStatus(status, message);
        }

        private void OnUpdate()
        {
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
            // No connection is kept before a login has brought the public profile, nor while the
            // profile has at most one friend entry (itself), no Facebook id and no sharing link.
            if (profile.PublicProfile == null || profile.Friends.Value.Count <= 1 && string.IsNullOrEmpty(profile.PublicProfile.FacebookId) && !GlobalContext.GetService<SharingService>().HasCreatedSharingLink())
            {
                return;
            }
            // Checked on every tick, so a dropped connection is retried on the next one.
            if (!chatModel.IsConnected())
            {
                DebugLog("Connect to chat server now");
                chatModel.Init(GlobalContext.GetModel<IGameState>().Profile.PublicProfile.Tag, this);
            }         
            
            chatModel.UpdateService();
        }

        private void OnPlayerProfileUpdated(PlayerProfileVO profile)
        {
            // Registers OnUpdate with the timer service, then connects right away without the
            // friend checks that OnUpdate applies.
            GlobalContext.GetService<TimerService>().AddTimer(OnUpdate, 0.25f, true, 1f, false);
            chatModel.Init(profile.PublicProfile.Tag, this);
            profile.Friends.SubscribeOnAdd(OnFriendAdded);
            profile.Friends.SubscribeOnRemove(OnFriendRemoved);
        }

        /// <summary>
        /// Builds the tag list from the profile's friends, skipping the entry that is the player's
        /// own public profile (compared by reference), and hands it to the model.
        /// </summary>
        private void UpdateChatFriends()
        {    
            PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile; 
            
            System.Collections.Generic.List<string> friendTags = new System.Collections.Generic.List<string>();
            
            foreach (Friend friend in profile.Friends.Value)
            {
                if (friend != profile.PublicProfile)
                {
                    friendTags.Add(friend.Tag);
                }                
            }
            
            chatModel.UpdateFriendTags(friendTags);            
        }
        
        private void OnFriendRemoved(Friend friend)
        {
            UpdateChatState();
        }

        private void UpdateChatState()
        {
            DebugLog("Update chat state");
            UpdateChatFriends();
        }

        /// <summary>
        /// Also called before the chat is ready; the notification is then queued.
        /// </summary>
        private void OnFriendAdded(Friend friend)
        {
            UpdateChatState();
            SendFriendAddedNotification(friend.Tag);                       
        }

        // ChatListener

        public void DebugReturn(DebugLevel level, string message)
        {
            DebugLog(level + "   " + message);
        }

        private void DebugLog(string s)
        {
            LOGGER.LogInfo("[CHATMODEL] {0}", s);
        }

        public void OnDisconnected()
        {
            DebugLog("OnDisconnected");
        }

        /// <summary>
        /// Publishes the local status, registers friends, then flushes and clears the queued
        /// private messages.
        /// </summary>
        public void OnConnected()
        {
            DebugLog("OnConnected");
            chatModel.UpdateOnlineStatus();

            UpdateChatFriends();

            foreach (QueuedPrivateMessage chatMessage in queuedPrivateMessages)
            {
                chatModel.SendPrivateMessage(chatMessage.targetUser, chatMessage.message);
            }
            queuedPrivateMessages.Clear();

        }

        public void OnChatStateChange(ChatState state)
        {
            DebugLog("OnChatStateChange:"+state);
            // Re-registers friends whenever the client reaches the front-end state.
            if (state == ChatState.ConnectedToFrontEnd)
            {
                UpdateChatState();
            }
        }

        public void SendFriendAddedNotification(string friendTag)
        {
            
            if (chatModel.IsConnectedAndReady())
            {
                chatModel.SendPrivateMessage(friendTag, friendAddedNotificationMessage);
            }
            else
            {
                queuedPrivateMessages.Add(new QueuedPrivateMessage(friendTag, friendAddedNotificationMessage));
            }
        }

        public void OnGetMessages(string channelName, string[] senders, object[] messages)
        {
            
            DebugLog("OnGetMessages:");
        }

        public void OnPrivateMessage(string sender, object message, string channelName)
        {
            DebugLog("OnPrivateMessage: " + sender + " > " + message + " in " + channelName);

            // Only the friend-added payload counts, and the message object is compared with the
            // plain string. The first such message from a sender polls the backend and reloads
            // Facebook friends; repeats from that sender are ignored.
            if (Equals(message, (string) friendAddedNotificationMessage) && !handledPollRequestMessages.Contains(sender))
            {
                DebugLog("Poll server by user request: " + sender);
                handledPollRequestMessages.Add(sender);
                GlobalContext.GetService<BackendPollService>().DoPollRequest();
                GlobalContext.GetSignal<ReloadFacebookFriendsSignal>().Dispatch();
            }
        }

        public void OnSubscribed(string[] channels, bool[] results)
        {
            DebugLog("OnSubscribed:");
        }

        public void OnUnsubscribed(string[] channels)
        {
            DebugLog("OnUnsubscribed:");
        }

        public void OnStatusUpdate(string user, int status, bool gotMessage, object message)
        {          
            DebugLog("OnStatusUpdate: " + user + " > " + status + " -- " + message);
            // The raw int is cast straight to PlayerStatus; the message is kept only when
            // gotMessage is true, otherwise null is passed.
            ChatModel.PlayerStatus p2 = (ChatModel.PlayerStatus) status;
            chatModel.SetFriendStatus(user, p2, gotMessage ? (string) message : null);
        }

        /// <summary>
        /// Friends with no stored status count as OFFLINE, so asking for OFFLINE includes them.
        /// </summary>
        public System.Collections.Generic.List<Friend> GetFriendWithStatus(ChatModel.PlayerStatus status)
        {
            System.Collections.Generic.List<Friend> friends = new System.Collections.Generic.List<Friend>();
            PlayerProfileVO playerProfile = GlobalContext.GetModel<IGameState>().Profile;
            foreach (Friend friend in playerProfile.Friends.Value)
            {
                if (chatModel.GetOnlineStatus(friend.Tag).status == status)
                    friends.Add(friend);
            }
            return friends;
        }

        public void Disconnect()
        {
            chatModel.Dispose();
        }
    }
}
