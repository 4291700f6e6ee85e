/*
 * Asset that describes which tokens a bot rule accepts. Matches requires every configured
 * criterion to hold: an explicit token id list, a mana type and meta information. Any criterion
 * left unset or empty is skipped.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityEngine;
using UnityUtilities.Extensions;

[CreateAssetMenu(fileName = "BotToken_", menuName = "SuperSpellSaga/Bots/Bot Token", order = 1)]
public class BotTokenDefinition : ScriptableObject
{
   [SerializeField] private List<EEffectMetaInformation> implicitTokenMetaInformation;
   [SerializeField] public ManaDefinition ImplicitTokenManaType;
   public TokenDefinition[] ExplicitTokenTypes;

   /// <summary>
   /// A null token gives false. For example, with an empty id list and only a mana type set, any
   /// token of that mana type matches.
   /// </summary>
   public bool Matches(TokenDefinition tokenDefinition)
   {
      if (tokenDefinition != null)
      {
         if (ExplicitTokenTypes != null && ExplicitTokenTypes.Length > 0)
         {
            bool matched = false;
            // There is no break, so every listed type is visited; only whether any id matched is
            // kept.
            foreach (TokenDefinition tokenType in ExplicitTokenTypes)
            {
               if (tokenType.Id == tokenDefinition.Id)
               {
                  matched = true;
               }
            }
            if (!matched)
            {
               return false;
            }
         }
         if (ImplicitTokenManaType != null && tokenDefinition.ManaType.Id != ImplicitTokenManaType.Id)
         {
            return false;
         }
         // The meta list is consulted only when it has entries.
         if (implicitTokenMetaInformation.Count > 0 && !tokenDefinition.HasMeta(implicitTokenMetaInformation))
         {
            return false;
         }
         return true;
      }
      return false;
   }
}
