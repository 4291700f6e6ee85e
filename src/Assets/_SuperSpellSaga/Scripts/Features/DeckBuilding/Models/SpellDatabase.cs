/*
 * Serialized store of spell and mana definitions. On first request it derives a sorted,
 * duplicate-free list of spell categories and caches that list together with the highest category
 * level. IsHighestCategory relies on the cache, and Set replaces the spells and resets both cached
 * values.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models {

    [Serializable]
    public class SpellDatabase {

		[SerializeField]
		private SpellDefinition[] spells;

		[SerializeField]
		private List<ManaDefinition> manaDefinitions;

        [NonSerialized]
        private List<SpellCategoryDefinition> categories;
        private int highestCategoryLevel = -1;

		public IEnumerable<SpellDefinition> GetSpells() {
			return spells;
		}

		/// <summary>
		/// Linear scan that returns the first spell with a matching Id, or null when none matches.
		/// </summary>
		public SpellDefinition GetSpell(long id) {
			foreach (SpellDefinition definition in spells) {
				if (definition.Id == id) {
					return definition;
				}
			}
			return null;
		}

		public List<ManaDefinition> GetManaDefinitions() {
			return manaDefinitions;
		}

		public List<SpellCategoryDefinition> GetCategoryDefinitions() {
			if (categories == null) {
                categories = new List<SpellCategoryDefinition>();
				foreach (SpellDefinition definition in spells) {
					// Duplicates are judged by Contains, that is, by the category's equality, so
					// spells that share a category add it once. The highest level is updated only
					// for newly added categories.
					if (!categories.Contains(definition.Category)) {
                        highestCategoryLevel = Mathf.Max(highestCategoryLevel, definition.Category.Level);
						categories.Add(definition.Category);
					}
				}
				// The cache is cleared by Set, so categories are rebuilt after the spells
				// change.
				categories.Sort();
            }
			return categories;
		}

        public bool IsHighestCategory(SpellCategoryDefinition category) {
            // Called for its side effect: it fills highestCategoryLevel when the cache is empty,
            // since the field would otherwise still read -1.
            GetCategoryDefinitions();
            return category.Level == highestCategoryLevel;
        }

		public void Set(List<SpellDefinition> spellDefinitions) {
			spells = spellDefinitions.ToArray();
			categories = null;
			highestCategoryLevel = -1;
        }

    }
}
