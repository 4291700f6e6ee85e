// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "social/addfriend".
using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Makes the kept player and the player of the request's tag friends of each other and answers
    /// with the new friend's public profile. The player's own tag, a tag the server does not know
    /// and a friend already on the list are refused with a BackendException.
    /// </summary>
    public class AddFriendResponseCreator : AUserResponseCreator<BackendFriendRequest>
    {
        public AddFriendResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendFriendRequest request)
        {
            BackendUser friend = null;
            foreach (BackendUser player in UserData.Users)
            {
                if (player != user && player.tag == request.targetUserTag)
                {
                    friend = player;
                }
            }

            if (friend == null || user.friendList.friendList.Contains(friend.publicProfile))
            {
                throw new BackendException("Cannot add friend " + request.targetUserTag, EBackendErrorCode.Error);
            }

            user.friendList.friendList.Add(friend.publicProfile);
            friend.friendList.friendList.Add(user.publicProfile);
            return friend.publicProfile;
        }
    }
}
