/*
 * A POST request to "match/reward". Its helper turns a finished match into a BackendMatchResult
 * and sends it with the default handler, so a failure dispatches BackendRequestFailedSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class GetMatchRewardBackendRequest : ASuperSpellBackendRequest<GetMatchRewardBackendRequest>
    {
        public const string ID = "match/reward";

        public override string RequestId
        {
            get
            {
                return ID;
            }
        }

        public override EHttpMethodType MethodType
        {
            get
            {
                return EHttpMethodType.POST;
            }
        }


        public static IPromise<TResponse> SendRequest<TResponse>(MatchResultVO matchResult, bool withIndicator)
        {
            // The winner fills both winnerId and player one, and the loser fills player two.
            // Player ids are sent as strings; for example, a winner with PlayerId 5 gives "5" in
            // both fields.
            BackendMatchResult match = new BackendMatchResult
                                       {
                                           winnerId = matchResult.Winner.PlayerId.ToString(),
                                           playerOneUserId = matchResult.Winner.PlayerId.ToString(),
                                           playerOneHeroId = matchResult.Winner.PlayerProfile.HeroId,
                                           playerTwoUserId = matchResult.Loser.PlayerId.ToString(),
                                           playerTwoHeroId = matchResult.Loser.PlayerProfile.HeroId
                                       };

            return SendRequest<TResponse>(match, withIndicator, DefaultExceptionHandler);
        }
    }
}
