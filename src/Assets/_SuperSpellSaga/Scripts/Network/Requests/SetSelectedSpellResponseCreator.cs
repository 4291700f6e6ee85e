// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "spelltree/setselectedspells".
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Stores a hero's deck: each spell of the hero's tree gets the deck slot of its spell
    /// definition in the request's list (in slot order), or none (-1).
    /// </summary>
    public class SetSelectedSpellResponseCreator : AUserResponseCreator<BackendGenericPair<string, List<int>>>
    {
        public SetSelectedSpellResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericPair<string, List<int>> request)
        {
            BackendSpellTree spellTree = FindHero(user, request.valueOne).spellTree;
            SpellTreeDefinition definition = GlobalContext.GetService<SpellTreeDatabaseService>().GetSpellTree(spellTree.spellTreeDefinitionId);
            foreach (BackendSpell spell in spellTree.spellSlotList)
            {
                spell.slotIndex = request.valueTwo.IndexOf(definition.GetSpellSlot(spell.spellSlotDefinitionId).Spell.Id);
            }

            return user;
        }
    }
}
