// Stands in for the game's server, which is not part of this build: the base of the offline
// connection's answers that read or change the player it keeps.
using System;
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Answers a request for the player that the login creator keeps for the request's user.
    /// Requests without a body are read as object (null).
    /// </summary>
    public abstract class AUserResponseCreator<TRequest> : AResponseCreator<TRequest>
    {
        protected AUserResponseCreator(GetUserDataResponseCreator userData)
        {
            this.UserData = userData;
        }

        /// <summary>
        /// The login creator, which keeps the players.
        /// </summary>
        protected GetUserDataResponseCreator UserData { get; }

        public override object CreateResponse(TRequest request)
        {
            return CreateResponse((BackendUser)UserData.CreateResponse(), request);
        }

        protected abstract object CreateResponse(BackendUser user, TRequest request);

        /// <summary>
        /// The area the player is in.
        /// </summary>
        protected static AreaDefinition GetArea(BackendUser user)
        {
            return GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetAreaDefinition(user.areaDefinitionId);
        }

        /// <summary>
        /// The stage of its area the player is on.
        /// </summary>
        protected static StageDefinition GetStage(BackendUser user)
        {
            return GetArea(user).Stages.Find(stage => stage.Id == user.stageDefinitionId);
        }

        /// <summary>
        /// Keeps the public profile's score, the player's progress score as the leaderboard reads it:
        /// the map points of the player's stage plus its stage points.
        /// </summary>
        protected static void KeepScore(BackendUser user)
        {
            user.publicProfile.score = GetStage(user).MapPoints + user.stagePoints;
        }

        /// <summary>
        /// The player's hero of the given id; an unknown hero is refused with a BackendException.
        /// </summary>
        protected static BackendCharacter FindHero(BackendUser user, string heroId)
        {
            BackendCharacter hero = user.heroList.Find(owned => owned.id == heroId);
            if (hero == null)
            {
                throw new BackendException("Unknown hero " + heroId, EBackendErrorCode.Error);
            }

            return hero;
        }

        /// <summary>
        /// The player's map slot of the given id that holds a quest; a slot without one is refused
        /// with a BackendException.
        /// </summary>
        protected static BackendMapSlot FindQuestSlot(BackendUser user, string mapSlotId)
        {
            BackendMapSlot mapSlot = user.mapSlotList.Find(slot => slot.id == mapSlotId);
            if (mapSlot == null || mapSlot.mapReward == null || string.IsNullOrEmpty(mapSlot.mapReward.id))
            {
                throw new BackendException("No quest on map slot " + mapSlotId, EBackendErrorCode.Error);
            }

            return mapSlot;
        }

        /// <summary>
        /// A hero at level 1 with every spell of its tree, each with an id of its own: the spells
        /// with a default deck slot unlocked at their start level in that slot, the others locked.
        /// Shared with the login creator's new player.
        /// </summary>
        internal static BackendCharacter CreateHero(CharacterDefinition hero)
        {
            return new BackendCharacter
            {
                id = Guid.NewGuid().ToString(),
                heroDefinitionId = hero.Id,
                level = 1,
                elo = hero.StartElo,
                spellTree = new BackendSpellTree
                {
                    id = Guid.NewGuid().ToString(),
                    spellTreeDefinitionId = hero.SpellTree.Id,
                    spellSlotList = hero.SpellTree.Spells.ConvertAll(spell => new BackendSpell
                    {
                        id = Guid.NewGuid().ToString(),
                        spellSlotDefinitionId = spell.Id,
                        level = spell.DefaultSlotIndex >= 0 ? (int)spell.Spell.StartLevel : 0,
                        slotIndex = spell.DefaultSlotIndex
                    })
                }
            };
        }

        /// <summary>
        /// The quest of the stage's map slot of the given index: the area's quests go to the slots in
        /// list order, a slot past the last quest gets none. The quest is not started yet (negative
        /// time left), with the first hero slot list its details offer and no hero assigned.
        /// </summary>
        internal static BackendMapReward CreateQuest(AreaDefinition area, int slotIndex)
        {
            var quests = area.Rewards.FindAll(reward => reward.ConditionType == EConditionType.QUEST);
            if (slotIndex >= quests.Count)
            {
                return null;
            }

            RewardDefinition quest = quests[slotIndex];
            return new BackendMapReward
            {
                id = Guid.NewGuid().ToString(),
                rewardDefinitionId = quest.Id,
                areaDefinitionId = area.Id,
                timeLeft = -1,
                heroSlotList = quest.QuestDetails.AvailableHeroSlots[0].HeroSlots.ConvertAll(slot => slot == null ? -1 : (int)slot.Id),
                assignedHeroes = new List<int>()
            };
        }

        /// <summary>
        /// Adds the reward's currencies, spell points and runes to the player and answers them as the
        /// reward result; every creator but the match reward, which keeps its own AddReward, grants
        /// rewards this way.
        /// </summary>
        protected static BackendRewardResult GrantRewards(BackendUser user, RewardDefinition reward)
        {
            var rewardResult = new BackendRewardResult
            {
                user = user,
                heroDefinitionIdToRunesList = new List<IntPair>(),
                spellSlotRewardsList = new List<BackendSpellSlotReward>()
            };
            foreach (RewardPair rewardPair in reward.RewardList)
            {
                // Adding 1 makes MaxValue reachable, as in the match reward creator.
                int value = (int)UnityEngine.Random.Range(rewardPair.MinValue, rewardPair.MaxValue + 1);

                if (rewardPair.RewardType == ERewardType.SOFT_CURRENCY)
                {
                    user.softCurrency += value;
                    rewardResult.softCurrency += value;
                }
                else if (rewardPair.RewardType == ERewardType.HARD_CURRENCY)
                {
                    user.hardCurrency += value;
                    rewardResult.hardCurrency += value;
                }
                else if (rewardPair.RewardType == ERewardType.SPELL_POINTS)
                {
                    GrantSpellPoints(user, rewardResult, rewardPair.DefinedReward, value);
                }
                else if (rewardPair.RewardType == ERewardType.HERO_RUNES)
                {
                    GrantRunes(user, rewardResult, (CharacterDefinition)rewardPair.DefinedReward, value);
                }
            }

            return rewardResult;
        }

        /// <summary>
        /// The points go to the active hero's spell of the pair's spell definition; a locked spell is
        /// unlocked at its start level.
        /// </summary>
        private static void GrantSpellPoints(BackendUser user, BackendRewardResult rewardResult, ADefinition spell, int value)
        {
            BackendCharacter hero = NetworkParser.GetActiveHero(user.heroList);
            CharacterDefinition heroDefinition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.CharacterDatabase.GetCharacter(hero.heroDefinitionId);
            foreach (SpellTreeSpell treeSpell in heroDefinition.SpellTree.Spells)
            {
                if (treeSpell.Spell == spell)
                {
                    BackendSpell backendSpell = hero.spellTree.spellSlotList.Find(slot => slot.spellSlotDefinitionId == treeSpell.Id);
                    backendSpell.spellPoints += value;
                    if (backendSpell.level == 0)
                    {
                        backendSpell.level = treeSpell.Spell.StartLevel;
                    }
                    rewardResult.spellSlotRewardsList.Add(new BackendSpellSlotReward { heroId = hero.id, spellSlotDefinitionId = treeSpell.Id, spellPoints = value });
                }
            }
        }

        /// <summary>
        /// A hero the player lacks joins locked; once the runes reach his unlock price he is unlocked
        /// and the price spent.
        /// </summary>
        private static void GrantRunes(BackendUser user, BackendRewardResult rewardResult, CharacterDefinition heroDefinition, int value)
        {
            BackendCharacter hero = user.heroList.Find(character => character.heroDefinitionId == heroDefinition.Id);
            if (hero == null)
            {
                hero = CreateHero(heroDefinition);
                hero.level = 0;
                user.heroList.Add(hero);
            }
            hero.runes += value;
            if (hero.level == 0 && hero.runes >= heroDefinition.RunesToUnlock)
            {
                hero.level = 1;
                hero.runes -= heroDefinition.RunesToUnlock;
            }
            rewardResult.heroDefinitionIdToRunesList.Add(new IntPair { valueOne = heroDefinition.Id, valueTwo = value });
        }

        /// <summary>
        /// Grants the reward of the map slot to the player and fills the slot again with the quest
        /// of its place in the player's slot list.
        /// </summary>
        protected static BackendRewardResult Collect(BackendUser user, BackendMapSlot mapSlot)
        {
            var reward = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetRewardDefinition(mapSlot.mapReward.rewardDefinitionId);
            mapSlot.mapReward = CreateQuest(GetArea(user), user.mapSlotList.IndexOf(mapSlot));
            return GrantRewards(user, reward);
        }
    }
}
