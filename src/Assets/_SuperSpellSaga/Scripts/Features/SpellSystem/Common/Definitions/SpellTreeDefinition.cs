/*
 * Holds a spell tree's configuration as a Unity asset: the unlockable spell slots, a reference to
 * a shared deck-rules asset, a content draft and a mana drop cycle. SpellTreeSpell is one
 * serialized slot, and SpellTreeDefinition answers lookups over the slots and the mana cycle. Slot
 * lookups return the first entry whose Id matches, or null when none does. Spell membership is
 * derived from the unlock level, where -1 means the spell is not in the tree.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameData.SpellTrees;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	[Serializable]
	public class SpellTreeSpell
	{
		[SerializeField]
		public ObscuredInt id = -1;

		/// <summary>
		/// FormerlySerializedAs lets data saved under the field name "Spell" still load into this
		/// field.
		/// </summary>
		[SerializeField] [FormerlySerializedAs("Spell")]
		public SpellDefinition spell;

		[SerializeField]
		public int requiredHeroLevel = 1;

		[SerializeField] 
		public int defaultSlotIndex = -1;

		public ObscuredInt Id => id;
		public SpellDefinition Spell => spell;
		public int RequiredHeroLevel => requiredHeroLevel;
		public int DefaultSlotIndex => defaultSlotIndex;
	}


	[CreateAssetMenu(fileName = "SpellTreeDefinition", menuName = "SuperSpellSaga/Spells/Spell Tree", order = 1)]
	public class SpellTreeDefinition : ADefinition
	{
		[SerializeField]
		List<SpellTreeSpell> spells;

		[SerializeField]
		private SpellTreeRulesDefinition deckRules;

		[SerializeField]
		private SpellTreeContentDraftDefinition draft;

		[SerializeField]
		private ManaDefinition[] manaDropCycle;

		public List<SpellTreeSpell> Spells => spells;

		/// <summary>
		/// Reads through to the separate rules asset, so several trees can share one rule list.
		/// </summary>
		public List<SpellCategoryRule> DeckRules => deckRules.DeckRules;
		public ManaDefinition[] ManaDropCycle => manaDropCycle;
		public SpellTreeContentDraftDefinition Draft => draft;

		 /// <summary>
		 /// Clears the caller's list and refills it with each distinct cycle entry, in first-seen
		 /// order. For example, the cycle [A, B, A] gives [A, B].
		 /// </summary>
		 public void GetUsedManaTypes(List<ManaDefinition> container)
		 {
			 container.Clear();
			 
			 foreach (ManaDefinition mana in manaDropCycle)
			 {
				 if (!container.Contains(mana))
					 container.Add(mana);
			 }
		 }

		 /// <summary>
		 /// Matches by Id rather than by reference and skips null cycle entries; a null argument
		 /// returns false.
		 /// </summary>
		 public bool HasManaType(ManaDefinition manaDefinition)
		 {
			 if (manaDefinition == null)
				 return false;
			 
			 foreach (var mana in manaDropCycle)
			 {
				 if (mana == null)
					 continue;

				 if (mana.Id == manaDefinition.Id)
					 return true;
			 }

			 return false;
		 }

		 public SpellTreeSpell GetSpellTreeSpell(ObscuredInt spellSlotId)
		 {
			 return spells.Find( spellInList => spellInList.Id == spellSlotId );
		 }
		 
		public SpellTreeSpell GetSpellSlot(ObscuredInt id)
		{
			return spells.Find(spell => spell.Id == id);
		}

		public bool HasSpell(SpellDefinition spell)
		{
			return GetSpellUnlockLevel(spell) >= 0;
		}

		/// <summary>
		/// Returns the RequiredHeroLevel of the first slot whose spell Id matches, or -1 when no
		/// slot matches. HasSpell relies on that -1.
		/// </summary>
		public ObscuredInt GetSpellUnlockLevel(SpellDefinition spell)
		{
			foreach (var slot in Spells)
			{
				if (slot.spell.Id == spell.Id)
					return slot.RequiredHeroLevel;
			}

			return -1;
		}
	}
}
