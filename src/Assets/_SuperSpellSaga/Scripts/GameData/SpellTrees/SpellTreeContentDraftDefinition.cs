/*
 * Asset that pairs a SpellTreeContentDefinition with an array of SpellDefinition entries. The
 * content is read-only, but the spell array has a public setter, so code can swap the whole array.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.GameData.SpellTrees
{
   [CreateAssetMenu(fileName = "SpellTreeContentDraftDefinition_", menuName = "SuperSpellSaga/Spells/Spell Tree Draft", order = 0)]
   public class SpellTreeContentDraftDefinition : ScriptableObject
   {
      [SerializeField] private SpellTreeContentDefinition content;
      [SerializeField] private SpellDefinition[] spells;

      public SpellDefinition[] Spells
      {
          get { return spells; }
          // Replaces the array reference itself; the elements of the new array are not copied.
          set { spells = value;}
      }

      public SpellTreeContentDefinition Content => content;
   }
}
