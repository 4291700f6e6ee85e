// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to the requests that store one value of the player (name, hero, tutorial progress, ...).
using System;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Stores the request's value in the player that the login creator keeps, as the given update
    /// does, and answers with that player.
    /// </summary>
    public class UpdateUserResponseCreator<TRequest> : AUserResponseCreator<TRequest>
    {
        private readonly Action<BackendUser, TRequest> update;

        public UpdateUserResponseCreator(GetUserDataResponseCreator userData, Action<BackendUser, TRequest> update) : base(userData)
        {
            this.update = update;
        }

        protected override object CreateResponse(BackendUser user, TRequest request)
        {
            update(user, request);
            return user;
        }
    }
}
