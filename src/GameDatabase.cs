/*
 * Root asset that bundles the game's definition databases and provides lookup helpers. Areas form
 * a singly linked chain that starts at FirstArea and follows NextArea. The area, stage and map
 * slot lookups walk that chain in order and return the first match or null. Rewards are searched
 * by id in a list. The two index helpers recurse along the same chain to count how far the
 * matching area lies from the first.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.DeckBuilding.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Database;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.GameData.Bots;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Models;
using CodeStage.AntiCheat.ObscuredTypes;
using _SuperSpellSaga.Scripts.Emotes.Emotes.impl;

using UnityEngine;

public class GameDatabase : ScriptableObject
{
   [SerializeField] private GameDataDefinition gameData;
   public SpellDatabase SpellDatabase;
   public SpellTreeDatabase SpellTreeDatabase;
   public EmoteDatabase EmoteDatabase;
   [SerializeField] private SpellCategoryDefinition[] spellCategories;
   [SerializeField] private System.Collections.Generic.List<RewardDefinition> rewardDefinitions;
   [SerializeField] private AreaDefinition firstArea;
   [SerializeField] private UserDefinition userSetup;
   public BotDatabase BotDatabase;
   public CharacterDatabase CharacterDatabase;
   public MatchCategoryDatabase MatchCategoryDatabase;

   public GameDataDefinition GameData => gameData;
   public SpellCategoryDefinition[] SpellCategories => spellCategories;
   public AreaDefinition FirstArea {get { return firstArea ; } }
   public UserDefinition UserSetup => userSetup;

   public System.Collections.Generic.List<RewardDefinition> RewardDefinitions
   {
       get { return rewardDefinitions; }
       set
       {
           rewardDefinitions = value;
       }
   }

   /// <summary>
   /// Returns null when the list is missing or no entry has the id; with duplicate ids, the first
   /// entry in list order is returned.
   /// </summary>
   public RewardDefinition GetRewardDefinition(int id)
   {
      if (RewardDefinitions == null)
      {
         return null;
      }
      return RewardDefinitions.Find((RewardDefinition def) => def.Id == id);
   }

   public AreaDefinition GetAreaDefinition(int id)
   {
      // Walks the chain from FirstArea until NextArea is null.
      for (AreaDefinition areaDefinition = FirstArea; areaDefinition != null; areaDefinition = areaDefinition.NextArea)
      {
         if (areaDefinition.Id == id)
         {
            return areaDefinition;
         }
      }
      return null;
   }

   /// <summary>
   /// Searches each area's Stages in chain order, so a stage id found in an earlier area takes
   /// precedence.
   /// </summary>
   public StageDefinition GetStageDefinition(int id)
   {
      for (AreaDefinition areaDefinition = FirstArea; areaDefinition != null; areaDefinition = areaDefinition.NextArea)
      {
         StageDefinition stageDefinition = areaDefinition.Stages.Find((StageDefinition stage) => stage.Id == id);
         if (stageDefinition != null)
         {
            return stageDefinition;
         }
      }
      return null;
   }

   /// <summary>
   /// Nested search through areas in chain order, then their stages, then each stage's MapSlots.
   /// </summary>
   public MapSlotDefinition GetMapSlotDefinition(int id)
   {
      for (AreaDefinition areaDefinition = FirstArea; areaDefinition != null; areaDefinition = areaDefinition.NextArea)
      {
         foreach (StageDefinition stageDefinition in areaDefinition.Stages)
         {
            MapSlotDefinition mapSlotDefinition = stageDefinition.MapSlots.Find((MapSlotDefinition mapSlot) => mapSlot.Id == id);
            if (mapSlotDefinition != null)
            {
               return mapSlotDefinition;
            }
         }
      }
      return null;
   }

   /// <summary>
   /// Matches by Id rather than by reference, and returns the area whose stage holds a map slot
   /// with that id.
   /// </summary>
   public AreaDefinition GetMapSlotAreaOwner(MapSlotDefinition mapSlotDefinition)
   {
      for (AreaDefinition areaDefinition = FirstArea; areaDefinition != null; areaDefinition = areaDefinition.NextArea)
      {
         foreach (StageDefinition stageDefinition in areaDefinition.Stages)
         {
            MapSlotDefinition mapSlotDefinition2 = stageDefinition.MapSlots.Find((MapSlotDefinition mapSlot) => mapSlot.Id == mapSlotDefinition.Id);
            if (mapSlotDefinition2 != null)
            {
               return areaDefinition;
            }
         }
      }
      return null;
   }

   public ObscuredInt GetAreaIndex(ObscuredLong areaId)
   {
      return this.GetAreaIndex(areaId, FirstArea);
   }

   /// <summary>
   /// Recursive: returns 0 when currentArea matches and adds 1 for each step down the chain, so a
   /// match in the third area returns 0 + 1 + 1 = 2. When no area matches, the last area returns
   /// int.MinValue and the additions keep the result a large negative number.
   /// </summary>
   private ObscuredInt GetAreaIndex(ObscuredLong areaId, AreaDefinition currentArea)
   {
      if (areaId == currentArea.Id)
      {
         return 0;
      }
      if (currentArea.NextArea == null)
      {
         return int.MinValue;
      }
      return this.GetAreaIndex(areaId, currentArea.NextArea) + 1;
   }

   public ObscuredInt GetCharacterAreaIndex(ObscuredInt characterDefinitionId)
   {
      return this.GetCharacterAreaIndex(characterDefinitionId, FirstArea);
   }

   /// <summary>
   /// Uses the same recursion as GetAreaIndex, but the match is the first area whose
   /// HasHeroUnlocked accepts the character id.
   /// </summary>
   private ObscuredInt GetCharacterAreaIndex(ObscuredInt characterDefinitionId, AreaDefinition area)
   {
      if (area.HasHeroUnlocked(characterDefinitionId))
      {
         return 0;
      }
      if (area.NextArea == null)
      {
         return int.MinValue;
      }
      return this.GetCharacterAreaIndex(characterDefinitionId, area.NextArea) + 1;
   }


}
