/*
 * A ScriptableObject asset describing one area of the meta map. It holds rewards, shop, IAP,
 * idle-reward and free-key packages, stages, asset paths, unlockable characters, matchmaking, the
 * area boss and its game mode, quest queues, and a reference to the next area. The properties
 * return the serialized references themselves, so the lists are shared with the asset rather than
 * copied. The helper methods answer membership questions by comparing Ids: whether a hero is
 * unlockable here, whether a stage is last, which rewards match a condition, and whether a map
 * slot belongs to any stage.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions.RewardDetails;


namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
    using Assets._SuperSpellSaga.Scripts.Meta.Map;
    using UnityEngine;


    /// <summary>
    /// CreateAssetMenu adds this type to the editor's Create menu, so designers author areas as
    /// assets.
    /// </summary>
    [CreateAssetMenu(fileName = "AreaDefinition", menuName = "SuperSpellSaga/Meta/Area - Definition", order = 1)]
    public class AreaDefinition : ADefinition
    {
        [SerializeField]
        string areaName = null;

        /// <summary>
        /// Lets one area reference another, which links areas into a sequence.
        /// </summary>
        [SerializeField]
        AreaDefinition nextArea = null;
        [SerializeField]
        List<RewardDefinition> rewards = null;
        [SerializeField]
        List<ShopPackageDefinition> shopPackages = null;
        [SerializeField]
        List<InAppPurchaseDefinition> iapPackages = null;
        [SerializeField]
        IdleRewardDefinition idleRewardPackage = null;
        [SerializeField]
        FreeHeroKeysDefinition freeHeroKeysPackage = null;
        [SerializeField]
        List<StageDefinition> stages = null;
        [SerializeField]
        string areaMapAssetPath = null;
        [SerializeField]
        string arenaAssetPath = null;
        [SerializeField]
        string bannerAssetPath = null;
        [SerializeField]
        List<CharacterDefinition> unlockableCharacterDefinitions = null;

        [SerializeField]
        MatchmakingDefinition matchmaking = null;

        [SerializeField]
        BotDefinition areaBoss = null;
        [SerializeField]
        AGameModeDefinition areaBossGameMode = null;


        [SerializeField]
        QuestQueueDefinition[] questQueues = null;


        public string ArenaAssetPath { get { return arenaAssetPath; } }

        public string AreaMapAssetPath { get { return areaMapAssetPath; } }

        public AreaDefinition NextArea
        {
            get { return nextArea; }
        }

        /// <summary>
        /// Returns the serialized list itself, so changes made by callers alter the loaded asset in
        /// memory.
        /// </summary>
        public List<RewardDefinition> Rewards
        {
            get { return rewards; }
        }

        public List<ShopPackageDefinition> ShopPackages
        {
            get { return shopPackages; }
        }

        public List<InAppPurchaseDefinition> IAPPackages
        {
            get { return iapPackages; }
        }

        public IdleRewardDefinition IdleRewardPackage
        {
            get { return idleRewardPackage; }
        }

        public FreeHeroKeysDefinition FreeHeroKeysPackage
        {
            get { return freeHeroKeysPackage; }
        }

        public List<StageDefinition> Stages
        {
            get { return stages; }
        }

        public List<CharacterDefinition> Characters
        {
            get { return unlockableCharacterDefinitions; }
        }

        public string AreaName
        {
            get { return areaName; }
        }

        public string BannerAssetPath
        {
            get { return bannerAssetPath; }
        }

        public MatchmakingDefinition Matchmaking
        {
            get { return matchmaking; }
        }

        public BotDefinition AreaBoss
        {
            get { return areaBoss; }
        }

        public AGameModeDefinition AreaBossGameMode
        {
            get { return areaBossGameMode; }
        }


        public QuestQueueDefinition[] QuestQueues
        {
            get { return questQueues; }
        }


        public bool HasHeroUnlocked(CharacterDefinition characterDefinition)
        {
            // Delegates to the Id overload, so two definitions count as the same hero when their
            // Ids match, even if they are different assets.
            return HasHeroUnlocked(characterDefinition.Id);
        }

        public bool HasHeroUnlocked(ObscuredInt characterId)
        {
            // Scans the list linearly and returns at the first match. Both Ids are cast to int, so
            // the comparison uses their plain values.
            foreach (var unlockable in unlockableCharacterDefinitions)
            {
                if ((int)unlockable.Id == (int)characterId)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsLastStage(int stageId)
        {
            // Only the last entry's Id counts, not the largest Id. With stage Ids 3, 8, 5,
            // IsLastStage(5) is true and IsLastStage(8) is false. An empty stages list makes the
            // index -1 and throws.
            int lastStageId = stages[stages.Count - 1].Id;
            return lastStageId == stageId;
        }

        public List<RewardDefinition> GetRewards(EConditionType conditionType)
        {
            // Always returns a new list, which is empty when nothing matches; matching rewards
            // keep their order from the asset.
            var list = new List<RewardDefinition>();
            foreach (var r in rewards)
            {
                if (r.ConditionType == conditionType)
                {
                    list.Add(r);
                }
            }
            return list;
        }

        public bool ContainsMapSlot(MapSlotDefinition mapSlotDefinition)
        {
            foreach (var stage in this.Stages)
            {
                // Matches slots by Id rather than by reference. Find returns null when a stage has
                // no such slot, and the loop stops at the first stage that has one.
                var mapSlot = stage.MapSlots.Find((MapSlotDefinition arg) => arg.Id == mapSlotDefinition.Id);
                if (null != mapSlot)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
