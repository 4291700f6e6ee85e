/*
 * Bot reaction asset whose IsValid decides whether the reaction applies in the current match
 * state. The check compares the bot's grid entry count, level and hit point ratio against
 * inspector ranges. It then asks BotLogicService whether the opponent can reach any cast power for
 * OpponentCast. Finally it scans both players' grids, taken from the global grid model, for
 * matching tokens and for spell scrolls that form a valid two-entry chain with a neighbour.
 * ClaimsExclusiveControl separately tests a single spell against the exclusive-control spell rule.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Bots.impl;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entries.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityUtilities.Extensions;

[CreateAssetMenu(fileName = "BotReaction_", menuName = "SuperSpellSaga/Bots/Bot Reaction", order = 1)]
public class BotReactionDefinition : ScriptableObject
{
   [SerializeField] private BotSpellDefinition exclusiveSpellControl;
   public BotSpellDefinition OpponentCast;
   public BotSpellDefinition BotGridSpells;
   public BotSpellDefinition OpponentGridSpells;
   public BotTokenDefinition BotGridTokens;
   public BotTokenDefinition OpponentGridTokens;
   public BotSpellDefinition[] Spells;
   public BotSpellDefinition IllegalMatchBotSpellDefinition;
   public BotReactionDefinition[] FollowupReactions;
   public ObscuredInt FollowUpCount = 1;

   /// <summary>
   /// Inclusive bounds on bot.GridEntryCount; with min 3 and max 10, counts of 2 or 11 reject the
   /// reaction.
   /// </summary>
   [AdvancedInspector.RangeValue(1, 25)] public AdvancedInspector.RangeInt ScrollCount = new AdvancedInspector.RangeInt(1, 25);
   /// <summary>
   /// Inclusive bounds on current/max hit points; a bot at 40 of 100 has ratio 0.4 and passes only
   /// if min &lt;= 0.4 &lt;= max.
   /// </summary>
   [AdvancedInspector.RangeValue(0, 1)] public AdvancedInspector.RangeFloat Hitpoints = new AdvancedInspector.RangeFloat(0, 1);
   /// <summary>
   /// Inclusive bounds on the bot player's level.
   /// </summary>
   [AdvancedInspector.RangeValue(1, 5)] public AdvancedInspector.RangeInt Level = new AdvancedInspector.RangeInt(1, 5);
   public ObscuredFloat MinCastPowerMultiplier = 1f;
   public EBotReactionCastStrategy CastStrategy = EBotReactionCastStrategy.STRONGEST;
   [SerializeField] private ObscuredBool capToBotHP = false;
   [SerializeField] private ObscuredBool requireDeadly = false;

   public BotSpellDefinition ExclusiveSpellControl => exclusiveSpellControl;
   public ObscuredBool CapToBotHp => capToBotHP;
   public ObscuredBool RequireDeadly => requireDeadly;

   /// <summary>
   /// The checks run in a fixed order and return false at the first failure: scroll count, level,
   /// hit point ratio, opponent cast, then the two grids.
   /// </summary>
   public ObscuredBool IsValid(BotBehaviourController bot, SuperSpellPlayer opponentPlayer)
   {
      if (bot.GridEntryCount < ScrollCount.min || bot.GridEntryCount > ScrollCount.max)
      {
         return false;
      }
      if (bot.Player.Level < Level.min || bot.Player.Level > Level.max)
      {
         return false;
      }
      // The float cast makes this a floating-point division even when both operands are integers,
      // so 40 / 100 gives 0.4 rather than 0.
      float hitpointRatio = (float)bot.Player.Hitpoints / bot.Player.MaxHitpoints;
      if (hitpointRatio > Hitpoints.max || hitpointRatio < Hitpoints.min)
      {
         return false;
      }
      if (!IsOpponentCastValid(opponentPlayer))
      {
         return false;
      }
      // The bot's grid is tested with the BotGrid criteria and the opponent's grid with the
      // OpponentGrid criteria; a failure on either side rejects the reaction.
      if (!IsGridValid(bot.Player, BotGridTokens, BotGridSpells) ||
          !IsGridValid(opponentPlayer, OpponentGridTokens, OpponentGridSpells))
      {
         return false;
      }

      return true;
   }

   /// <summary>
   /// Returns true only when a spell is given, exclusiveSpellControl is set and it matches that
   /// spell; a null on either side gives false.
   /// </summary>
   public ObscuredBool ClaimsExclusiveControl(SpellDefinition spell)
   {
      if (spell != null && exclusiveSpellControl != null && exclusiveSpellControl.Matches(spell))

      {
         return true;
      }

      return false;
   }

   /// <summary>
   /// If both criteria are null, the grid is never read and the result is true. Otherwise a null
   /// criterion counts as already met, and the scan returns true as soon as both criteria are met;
   /// if it runs out of entries first, the result is false.
   /// </summary>
   private static bool IsGridValid(SuperSpellPlayer player, BotTokenDefinition botGridTokens,
      BotSpellDefinition botGridSpells)
   {
      if (botGridTokens != null || botGridSpells != null)
      {
         bool anyToken = botGridTokens == null;
         bool castableInGrid = botGridSpells == null;
         // The grid is looked up per player from the global grid model on each call.
         IGameGrid grid = GlobalContext.GetModel<IGridModel>().GetGrid(player);
         foreach (GridEntry entry in grid.GetEntries())
         {
            if (!anyToken)
            {
               TokenEntryAttachment tokenAttachment = entry.Attachment as TokenEntryAttachment;
               // The |= keeps the flag set once any entry carries a token whose definition
               // matches.
               anyToken |= tokenAttachment != null && botGridTokens.Matches(tokenAttachment.Definition);
            }
            if (!castableInGrid)
            {
               SpellEntryAttachment spellAttachment = entry.Attachment as global::Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.SpellEntryAttachment;

               // A scroll whose spell matches counts only if it can form a valid chain with one of
               // its neighbours.
               if (spellAttachment != null && botGridSpells.Matches(spellAttachment.Spell.SpellDefinition))
               {
                  var selector = new global::Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.impl.AdjacentGridCoordinateSelector();
                  var entrySelector = new global::Assets._SuperSpellSaga.Scripts.Features.GridSystem.GridEntrySelectors.GridEntrySelector(selector);
                  // Pooled list that receives the neighbours; it goes back to the pool after the
                  // neighbour loop.
                  List<IGridEntry> entries = Assets.GameToolBox.GameUtilities.Pooling.impl.ListPool<IGridEntry>.Get();
                  entrySelector.SelectEntries(entry.Grid, entry.Coordinates, entries);
                  foreach (IGridEntry adjacentEntry in entries)
                  {
                     // After one valid chain is found, the remaining neighbours are still iterated
                     // but no further chains are built or validated.
                     if (!castableInGrid)
                     {
                        // A two-entry chain, the scroll first and then the neighbour, is checked
                        // by the match input model's chain rule set.
                        SpellChain spellChain = new SpellChain(player);
                        spellChain.Entries.Add(entry);
                        spellChain.Entries.Add(adjacentEntry);
                        castableInGrid = GlobalContext
                           .GetModel<IMatchPlayerInputModel>()
                           .SpellChainRuleSet.IsSpellChainValid(spellChain, true);
                     }
                  }
                  Assets.GameToolBox.GameUtilities.Pooling.impl.ListPool<IGridEntry>.Pool(entries);
               }
            }
            // Checked after every entry, so the token and the castable spell may be satisfied by
            // different entries.
            if (anyToken && castableInGrid)
            {
               return true;
            }
         }
         return false;
      }
      return true;
   }

   /// <summary>
   /// Passes when OpponentCast is unset; otherwise the opponent's cast power for that spell rule
   /// must be above OperationPower.NONE.
   /// </summary>
   private bool IsOpponentCastValid(SuperSpellPlayer opponentPlayer)
   {
      if (OpponentCast != null)
      {
         return GlobalContext.GetService<BotLogicService>()
             .GetCastPower(opponentPlayer, OpponentCast, true) > OperationPower.NONE;
      }
      return true;
   }
}
