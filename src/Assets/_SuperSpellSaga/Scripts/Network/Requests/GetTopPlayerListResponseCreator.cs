// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "social/gettopplayerlist".
using System.Linq;

using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// The leaderboard: the public profiles of every player the offline server knows, highest
    /// score first.
    /// </summary>
    public class GetTopPlayerListResponseCreator : AUserResponseCreator<object>
    {
        public GetTopPlayerListResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, object request)
        {
            return new BackendFriendList
            {
                friendList = UserData.Users.Select(player => player.publicProfile).OrderByDescending(profile => profile.score).ToList()
            };
        }
    }
}
