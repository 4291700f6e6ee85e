/*
 * A POST request to "spelltree/setselectedspells". Its helper collects the spell definition id of
 * each deck slot in the spell tree and sends that list paired with the hero id, using the logging
 * handler.
 */
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;

using CodeStage.AntiCheat.ObscuredTypes;

using RSG;

using Galbezo.Network;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    public class SetSelectedSpellBackendRequest : ASuperSpellBackendRequest<SetSelectedSpellBackendRequest>
    {
        public const string ID = "spelltree/setselectedspells";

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


        public static IPromise SendRequest(ObscuredString heroId, SpellTreeVO spellTree, bool withIndicator)
        {
            List<int> spells = new List<int>();
            // Ids are added in the order DeckSlots yields them. Each slot must hold a Spell with a
            // definition, or the chain below throws. For example, slots with spell ids 3 and 7
            // give [3, 7].
            foreach (var slot in spellTree.DeckSlots)
            {
                spells.Add((int)slot.Spell.SpellDefinition.Id);
            }

            // The ObscuredString hero id is assigned to the string field through its implicit
            // conversion, so the plain value is what gets sent.
            BackendGenericPair<string, List<int>> message = new BackendGenericPair<string, List<int>>
                                                                {
                                                                    valueOne = heroId,
                                                                    valueTwo = spells
                                                                };


            return SendRequest(message, withIndicator, LogExceptionHandler);
        }
    }
}
