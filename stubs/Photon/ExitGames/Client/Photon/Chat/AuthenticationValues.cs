// Stand-in for the chat client's AuthenticationValues (ExitGames.Client.Photon.Chat): the user id
// that a chat client signs in with.
namespace ExitGames.Client.Photon.Chat
{
    public class AuthenticationValues
    {
        public AuthenticationValues(string userId)
        {
            UserId = userId;
        }

        public string UserId { get; }
    }
}
