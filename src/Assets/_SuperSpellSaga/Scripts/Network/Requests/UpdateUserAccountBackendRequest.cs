/*
 * Pushes a UserAccount's linked account ids to the backend as a POST, copying the GameCenterId,
 * FacebookEmail and GoogleId fields into a BackendAccount and using the logging exception handler.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using RSG;
using Galbezo.Network;
using Galbezo.Network.Requests;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class UpdateUserAccountBackendRequest : ASuperSpellBackendRequest<UpdateUserAccountBackendRequest>
    {
        public const string ID = "user/updateaccount";

        public override string RequestId{
            get { return ID; }
        }
        public override EHttpMethodType MethodType{
            get{ return EHttpMethodType.POST; }
        }

        /// <summary>
        /// The three values are read once here, so later changes to userAccount do not affect this
        /// request.
        /// </summary>
        public static IPromise SendRequest(UserAccount userAccount, bool withIndicator = false)
        {
            var postData = new BackendAccount
            {
                gameCenterId = userAccount.GameCenterId, 
                facebookEmail = userAccount.FacebookEmail, 
                googleId = userAccount.GoogleId
            };
            return SendRequest(postData, withIndicator, LogExceptionHandler);
        }
    }
}
