/*
 * Pairs a details category with a string value. The entries sort by their category, so a sorted
 * list shows the highest-priority categories first.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [Serializable]
    public class SpellDetailsEntry : IComparable<SpellDetailsEntry>
    {
        /// <summary>
        /// Static factory; the object initializer can set the private serialized fields because it
        /// runs inside the class.
        /// </summary>
        public static SpellDetailsEntry Create(SpellDetailsCategoryDefinition category, string value)
        {
            return new SpellDetailsEntry
            {
                category = category,
                value = value
            };
        }
        public SpellDetailsCategoryDefinition Category => category;

        public string Value => value;

        [SerializeField]
        private SpellDetailsCategoryDefinition category;
        [SerializeField]
        private string value;

        /// <summary>
        /// Passes the comparison to the categories, so the order is descending category priority
        /// and the value string is ignored.
        /// </summary>
        public int CompareTo(SpellDetailsEntry other)
        {
            return category.CompareTo(other.Category); 
            
        }
    }
}
