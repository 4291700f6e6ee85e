// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "user/login".
using System;
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

using SuperSpellSaga.Network.DevTest;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Keeps the players the offline server knows, by id, and answers the login with the player
    /// of the request's user id. The first login of an id makes a new player from the game
    /// database's user setup: its start currencies, its start hero and the first stage of its start
    /// area, each map slot of that stage holding one of the area's quests, the tutorial not begun
    /// (-1), the win-count reward charging, and a tag and friend token of its own.
    /// </summary>
    public class GetUserDataResponseCreator : AResponseCreator
    {
        private readonly JsonRequestHandler requestHandler;
        private readonly Dictionary<string, BackendUser> users = new Dictionary<string, BackendUser>();

        public GetUserDataResponseCreator(JsonRequestHandler requestHandler)
        {
            this.requestHandler = requestHandler;
        }

        /// <summary>
        /// Every player the offline server knows.
        /// </summary>
        public IEnumerable<BackendUser> Users
        {
            get { return users.Values; }
        }

        /// <summary>
        /// The player of the request being answered; the other response creators of the connection
        /// change it.
        /// </summary>
        public override object CreateResponse()
        {
            string userId = requestHandler.UserId;
            if (!users.ContainsKey(userId))
            {
                users[userId] = CreateNewUser(userId);
            }

            return users[userId];
        }

        private static BackendUser CreateNewUser(string userId)
        {
            GameDatabase gameDatabase = GlobalContext.GetModel<GameDatabaseModel>().Datbase;
            var userSetup = gameDatabase.UserSetup;
            AreaDefinition startArea = userSetup.StartArea;
            StageDefinition startStage = startArea.Stages[0];

            var mapSlots = new List<BackendMapSlot>();
            for (int i = 0; i < startStage.MapSlots.Count; i++)
            {
                mapSlots.Add(new BackendMapSlot
                {
                    id = Guid.NewGuid().ToString(),
                    mapSlotDefinitionId = startStage.MapSlots[i].Id,
                    mapReward = AUserResponseCreator<object>.CreateQuest(startArea, i)
                });
            }

            BackendCharacter startHero = AUserResponseCreator<object>.CreateHero(userSetup.StartHero);
            startHero.active = true;
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

            // The account has no linked services yet; the public profile carries the player's name
            // (the client takes a profile without one as not sent and keeps none) and progress score.
            return new BackendUser
            {
                id = userId,
                name = "You",
                tag = tag,
                friendToken = Guid.NewGuid().ToString("N"),
                account = new BackendAccount(),
                publicProfile = new BackendFriend { name = "You", tag = tag, score = startStage.MapPoints },
                tutorialProgress = -1,
                winCountRewardTimePassed = WinCountRewardHelper.CooldownDuration,
                softCurrency = userSetup.StartSoftCurrency,
                hardCurrency = userSetup.StartHardCurrency,
                areaDefinitionId = startArea.Id,
                stageDefinitionId = startStage.Id,
                heroList = new List<BackendCharacter> { startHero },
                friendList = new BackendFriendList { friendList = new List<BackendFriend>() },
                mapSlotList = mapSlots,
                boughtNonConsumableProducts = new List<int>()
            };
        }
    }
}
