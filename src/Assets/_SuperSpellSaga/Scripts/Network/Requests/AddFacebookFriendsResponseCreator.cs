// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "social/addfacebookfriends".
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Network.Data;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Makes the kept player friends with every other player whose public profile carries one of
    /// the request's Facebook ids and who is not a friend yet, and answers with those friends.
    /// </summary>
    public class AddFacebookFriendsResponseCreator : AUserResponseCreator<BackendGenericValue<List<string>>>
    {
        public AddFacebookFriendsResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericValue<List<string>> request)
        {
            var added = new BackendFriendList { friendList = new List<BackendFriend>() };
            foreach (BackendUser player in UserData.Users)
            {
                if (player != user && request.value.Contains(player.publicProfile.facebookId) && !user.friendList.friendList.Contains(player.publicProfile))
                {
                    user.friendList.friendList.Add(player.publicProfile);
                    player.friendList.friendList.Add(user.publicProfile);
                    added.friendList.Add(player.publicProfile);
                }
            }

            return added;
        }
    }
}
