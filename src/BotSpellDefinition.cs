/*
 * Asset that describes which spells a bot rule accepts. BotReactionDefinition calls Matches on it
 * for spells found on the grid and for exclusive control. A spell matches when its category is not
 * excluded and it is either listed by id or carries the implicit effects; a rule with neither list
 * filled accepts any spell.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Serialization;
using UnityUtilities.Extensions;

[CreateAssetMenu(fileName = "BotSpell_", menuName = "SuperSpellSaga/Bots/Bot Spell", order = 1)]
public class BotSpellDefinition : ScriptableObject
{
   [FormerlySerializedAs("ImplicitSpells")]
   [SerializeField] public EEffectMetaInformation[] ImplicitEffects;
   public SpellDefinition[] SpellTypes;
   [SerializeField] private SpellCategoryDefinition[] excludedSpellCategories;
   public ObscuredInt MaxLength = int.MaxValue;
   public ObscuredInt MinXP = 0;

   public IEnumerable<SpellCategoryDefinition> ExcludedSpellCategories => excludedSpellCategories;

   /// <summary>
   /// Both length bounds are inclusive and are checked before the definition: with MinXP 3 and
   /// MaxLength 5, lengths 3 to 5 go on to the definition check, while 2 or 6 give false.
   /// </summary>
   public bool Matches(SpellDefinition spellDefinition, ObscuredInt spellLength) {
      if (spellLength < MinXP || spellLength > MaxLength) {
         return false;
      }
      return Matches(spellDefinition);
   }

   /// <summary>
   /// Order of checks: an excluded category gives false, empty lists give true, then a listed id
   /// gives true, then the meta effects; a null definition gives false.
   /// </summary>
   public bool Matches(SpellDefinition spellDefinition)
   {
      if (spellDefinition != null)
      {
         foreach (SpellCategoryDefinition excludedSpellCategory in excludedSpellCategories)
         {
            if (excludedSpellCategory != null && excludedSpellCategory.Id == spellDefinition.Category.Id)
            {
               return false;
            }
         }
         if (ImplicitEffects.Length == 0 && SpellTypes.Length == 0)
         {
            return true;
         }
         if (SpellTypes != null)
         {
            foreach (SpellDefinition spellType in SpellTypes)
            {
               if (spellType.Id == spellDefinition.Id)
               {
                  return true;
               }
            }
         }
         // Checked only when the id list found no match, so either an id or the effects is enough.
         if (ImplicitEffects != null && ImplicitEffects.Length > 0 && spellDefinition.HasMeta(ImplicitEffects))
         {
            return true;
         }
      }
      return false;
   }
}
