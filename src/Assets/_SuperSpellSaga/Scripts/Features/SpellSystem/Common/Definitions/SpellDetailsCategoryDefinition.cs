/*
 * Defines a sortable spell details category asset holding a name, icon, priority and value type.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [CreateAssetMenu(fileName = "SpellDetailsCategory_New", menuName = "SuperSpellSaga/Spells/Spell Details Category", order = 1)]
    public class SpellDetailsCategoryDefinition : ScriptableObject, IComparable<SpellDetailsCategoryDefinition>
    {
        /// <summary>
        /// Values are numbered explicitly so that stored assets keep their meaning if members are
        /// reordered.
        /// </summary>
        public enum ECategoryValueTypes { CategoryOnly = 0, Text = 1, Numeric = 2, LeveledPower = 3 }
        [SerializeField] private string categoryName;
        [SerializeField] private Sprite categoryIcon;
        [SerializeField] private int categoryPriority;
        [SerializeField] private ECategoryValueTypes valueType = ECategoryValueTypes.CategoryOnly;

        public string CategoryName => categoryName;

        public Sprite CategoryIcon => categoryIcon;

        public int CategoryPriority => categoryPriority;
        
        public ECategoryValueTypes ValueType => valueType;

        /// <summary>
        /// Sorts by descending priority: with priorities 5 and 2, 5.CompareTo(2) is 1, negated to
        /// -1, so the priority-5 category comes first in an ascending List.Sort.
        /// </summary>
        public int CompareTo(SpellDetailsCategoryDefinition other)
        {
            return -1 * categoryPriority.CompareTo(other.categoryPriority);
        }
    }
}
