// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "user/login".
using System;
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Keeps the player the offline server knows and answers the login with it. The first login
    /// makes a new player from the game database's user setup: its start currencies, its start
    /// hero and the first stage of its start area, each map slot of that stage holding one of the
    /// area's quests.
    /// </summary>
    public class GetUserDataResponseCreator : AResponseCreator
    {
        /// <summary>
        /// The player's server-side data; the other response creators of the connection change it.
        /// </summary>
        public BackendUser User { get; private set; }

        public override object CreateResponse()
        {
            if (User == null)
            {
                User = CreateNewUser();
            }

            return User;
        }

        private static BackendUser CreateNewUser()
        {
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            var userSetup = gameDatabase.UserSetup;
            AreaDefinition startArea = userSetup.StartArea;
            StageDefinition startStage = startArea.Stages[0];

            var startHero = new BackendCharacter
            {
                id = Guid.NewGuid().ToString(),
                heroDefinitionId = userSetup.StartHero.Id,
                level = 1,
                elo = userSetup.StartHero.StartElo,
                active = true,
                spellTree = new BackendSpellTree
                {
                    id = Guid.NewGuid().ToString(),
                    spellTreeDefinitionId = userSetup.StartHero.SpellTree.Id,
                    spellSlotList = new List<BackendSpell>()
                }
            };

            // The area's quests go to the stage's map slots in list order; a slot past the last
            // quest gets none.
            var quests = startArea.Rewards.FindAll(reward => reward.ConditionType == EConditionType.QUEST);
            var mapSlots = new List<BackendMapSlot>();
            for (int i = 0; i < startStage.MapSlots.Count; i++)
            {
                mapSlots.Add(new BackendMapSlot
                {
                    id = Guid.NewGuid().ToString(),
                    mapSlotDefinitionId = startStage.MapSlots[i].Id,
                    mapReward = i < quests.Count ? CreateQuest(quests[i], startArea) : null
                });
            }

            // The account has no linked services yet; the public profile carries the player's name:
            // the client takes a profile without one as not sent and keeps none.
            return new BackendUser
            {
                id = GlobalContext.GetModel<IGameState>().Profile.PlayerId.ToString(),
                name = "You",
                tag = string.Empty,
                friendToken = string.Empty,
                account = new BackendAccount(),
                publicProfile = new BackendFriend { name = "You", tag = string.Empty },
                softCurrency = userSetup.StartSoftCurrency,
                hardCurrency = userSetup.StartHardCurrency,
                areaDefinitionId = startArea.Id,
                stageDefinitionId = startStage.Id,
                heroList = new List<BackendCharacter> { startHero },
                mapSlotList = mapSlots,
                boughtNonConsumableProducts = new List<int>()
            };
        }

        /// <summary>
        /// A quest not started yet (negative time left), with the first hero slot list its details
        /// offer and no hero assigned.
        /// </summary>
        private static BackendMapReward CreateQuest(RewardDefinition quest, AreaDefinition area)
        {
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
    }
}
