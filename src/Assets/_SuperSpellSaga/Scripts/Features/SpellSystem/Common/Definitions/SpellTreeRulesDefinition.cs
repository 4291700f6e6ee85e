/*
 * Keeps the list of spell category deck rules as a standalone asset; SpellTreeDefinition exposes
 * it through its own DeckRules property.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	[CreateAssetMenu(fileName = "SpellTreeRulesDefinition", menuName = "SuperSpellSaga/Spells/Spell Tree Rules", order = 10)]
	public class SpellTreeRulesDefinition : ScriptableObject
	{
		[SerializeField] private List<SpellCategoryRule> deckRules;

		public List<SpellCategoryRule> DeckRules => deckRules;
	}
}
