// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "social/getfriendlist".
using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// The kept player's friends, as their public profiles.
    /// </summary>
    public class GetFriendListResponseCreator : AUserResponseCreator<object>
    {
        public GetFriendListResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            return user.friendList;
        }
    }
}
