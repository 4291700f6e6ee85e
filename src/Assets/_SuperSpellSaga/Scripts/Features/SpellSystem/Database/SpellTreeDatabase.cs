/*
 * Serialized set of spell tree definitions, with a linear lookup by id and a way to replace the
 * whole set.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Database
{
    [System.Serializable]
    public class SpellTreeDatabase
    {
        [SerializeField]
        private SpellTreeDefinition[] spellTrees;

        public SpellTreeDefinition GetSpellTreeById(ObscuredInt id)
        {
            // Returns the first tree whose id matches, or null when none does; spellTrees must be
            // set before lookup.
            foreach (var tree in spellTrees)
            {
                if (tree.Id == id)
                {
                    return tree;
                }
            }

            return null;
        }
        
        public void Set(List<SpellTreeDefinition> treeDefinitions)
        {
            // Stores a snapshot, so later edits to the list are not seen here.
            spellTrees = treeDefinitions.ToArray();
        }
    }
}
