// Stand-in for the chat client's ChatState (ExitGames.Client.Photon.Chat): where the chat client is on
// its way to the chat service.
namespace ExitGames.Client.Photon.Chat
{
    public enum ChatState
    {
        Uninitialized,
        ConnectingToNameServer,
        ConnectedToFrontEnd,
        Disconnected
    }
}
