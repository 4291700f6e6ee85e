/*
 * Service that exposes spell tree lookup by id from the database supplied at construction.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Database;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Services.api;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Services
{
    public class SpellTreeDatabaseService : IService
    {
        private readonly SpellTreeDatabase spellTreeDatabase;

        public SpellTreeDatabaseService(SpellTreeDatabase spellTreeDatabase)
        {
            this.spellTreeDatabase = spellTreeDatabase;
        }

        public SpellTreeDefinition GetSpellTree(ObscuredInt id)
        {
            // Delegates straight to the database; an unknown id yields null.
            return spellTreeDatabase.GetSpellTreeById(id);
        }
    }
}
