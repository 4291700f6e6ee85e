/*
 * Starts a quest on the backend by posting the map slot id paired with the ids of the chosen
 * heroes, using the default exception handler.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using RSG;
using Galbezo.Network;
using Galbezo.Network.Requests;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class StartQuestBackendRequest : ASuperSpellBackendRequest<StartQuestBackendRequest>
    {
        public const string ID = "quest/start";

        public override string RequestId{
            get { return ID; }
        }
        public override EHttpMethodType MethodType{
            get{ return EHttpMethodType.POST; }
        }

        public static IPromise SendRequest(MapSlot slot, List<Character> heroes, bool withIndicator = false)
        {
            // Empty hero slots become -1, so slot positions are kept: a hero with id 7 followed by
            // null becomes [7, -1]. Ids are decrypted from their obscured form and cast to int.
            var postData = new BackendGenericPair<string, List<int>>
            {
                valueOne = slot.Id,
                valueTwo = heroes.ConvertAll(hero => hero == null ? -1 : (int) hero.CharacterDefinition.Id.GetDecrypted())
            };

            return SendRequest(postData, withIndicator, DefaultExceptionHandler);
        }
    }
}
