/*
 * A POST request to "match/areabossreward". Its helper turns a finished match into a
 * BackendMatchResult of player ids and hero ids, and sends it with the default handler so that
 * failures dispatch the failure signal.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class GetAreaBossRewardBackendRequest : ASuperSpellBackendRequest<GetAreaBossRewardBackendRequest>
    {
        public const string ID = "match/areabossreward";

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
            // Player one is always filled from the winner and player two from the loser, so
            // winnerId always equals playerOneUserId. For example, if player 12 beats player 30,
            // winnerId and playerOneUserId are both "12" and playerTwoUserId is "30".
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
