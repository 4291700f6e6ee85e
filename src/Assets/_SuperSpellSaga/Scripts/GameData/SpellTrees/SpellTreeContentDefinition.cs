/*
 * Editor-created asset that holds a spell tree's starting deck, the category slots that can be
 * unlocked and a spells-per-level rate, all exposed as read-only properties.
 * SpellTreeContentDraftDefinition refers to it as its Content.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.GameData.SpellTrees
{
   [CreateAssetMenu(fileName = "SpellTreeContentDefinition_", menuName = "SuperSpellSaga/Spells/Spell Tree Content", order = 0)]
   public class SpellTreeContentDefinition : ADefinition
   {
      [SerializeField] private SpellCategoryDefinition[] startDeck;
      [SerializeField] private SpellCategoryDefinition[] unlockableSlots;
      /// <summary>
      /// Defaults to 2 on a newly created asset; as a float it can also hold fractional rates such
      /// as 1.5.
      /// </summary>
      [SerializeField] private float spellsPerLevel = 2f;

      public float SpellsPerLevel => spellsPerLevel;

      public SpellCategoryDefinition[] UnlockableSlots => unlockableSlots;

      public SpellCategoryDefinition[] StartDeck => startDeck;
   }
}
