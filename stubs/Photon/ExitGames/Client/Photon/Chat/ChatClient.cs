// Stand-in for the chat client (ExitGames.Client.Photon.Chat.ChatClient): no connection to the chat
// service can be made from here. Connect starts an attempt; the next Service call reports that it
// failed (state Disconnected, OnChatStateChange and OnDisconnected to the listener). Calls that need
// a connection answer false. The user ids that clients ask to connect with are kept, in order, for
// a test to read (ConnectingUserIds).
namespace ExitGames.Client.Photon.Chat
{
    using System.Collections.Generic;

    public class ChatClient
    {
        /// <summary>The user id of each connection attempt, in order.</summary>
        public static readonly List<string> ConnectingUserIds = new List<string>();

        private readonly IChatClientListener listener;

        /// <summary>True when the state changed to Disconnected and the listener has not been told yet.</summary>
        private bool disconnectToReport;

        public ChatClient(IChatClientListener listener)
        {
            this.listener = listener;
            chatPeer = new ChatPeer(this);
            State = ChatState.Uninitialized;
        }

        public ChatPeer chatPeer { get; }

        public ChatState State { get; private set; }

        public string ChatRegion { get; set; }

        /// <summary>Starts a connection attempt; its failure is reported by the next Service call.</summary>
        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            State = ChatState.ConnectingToNameServer;
            disconnectToReport = false;
            ConnectingUserIds.Add(authValues.UserId);
            return true;
        }

        /// <summary>Hands what happened to the connection since the last call on to the listener.</summary>
        public void Service()
        {
            if (State == ChatState.ConnectingToNameServer)
            {
                listener.DebugReturn(DebugLevel.ERROR, "No connection to the chat service can be made.");
                State = ChatState.Disconnected;
                disconnectToReport = true;
            }

            if (disconnectToReport)
            {
                disconnectToReport = false;
                listener.OnChatStateChange(State);
                listener.OnDisconnected();
            }
        }

        public bool SetOnlineStatus(int status, object message)
        {
            return IsReady("SetOnlineStatus");
        }

        public bool AddFriends(string[] friends)
        {
            return IsReady("AddFriends");
        }

        public bool RemoveFriends(string[] friends)
        {
            return IsReady("RemoveFriends");
        }

        public bool Subscribe(string[] channels)
        {
            return IsReady("Subscribe");
        }

        public bool SendPrivateMessage(string target, object message, bool encrypt)
        {
            return IsReady("SendPrivateMessage");
        }

        internal void OnPeerDisconnected()
        {
            if (State == ChatState.ConnectingToNameServer || State == ChatState.ConnectedToFrontEnd)
            {
                State = ChatState.Disconnected;
                disconnectToReport = true;
            }
        }

        /// <summary>Whether the client is connected; when it is not, tells the listener that the call was dropped.</summary>
        private bool IsReady(string call)
        {
            if (State == ChatState.ConnectedToFrontEnd)
            {
                return true;
            }

            listener.DebugReturn(DebugLevel.ERROR, call + " needs a connection to the chat service; the client is " + State + ".");
            return false;
        }
    }
}
