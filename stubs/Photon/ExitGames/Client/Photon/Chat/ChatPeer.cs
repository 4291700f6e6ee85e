// Stand-in for the chat client's ChatPeer (ExitGames.Client.Photon.Chat): the connection under a
// ChatClient. Disconnect ends a connection attempt; the client reports it on its next Service call.
namespace ExitGames.Client.Photon.Chat
{
    public class ChatPeer
    {
        private readonly ChatClient client;

        internal ChatPeer(ChatClient client)
        {
            this.client = client;
        }

        public void Disconnect()
        {
            client.OnPeerDisconnected();
        }
    }
}
