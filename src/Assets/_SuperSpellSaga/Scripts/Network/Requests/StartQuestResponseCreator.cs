// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "quest/start".
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Starts the quest of a map slot (slot id, the heroes' definition ids, -1 for an empty
    /// place): the heroes are assigned and the quest's time left is its duration; beside a running
    /// quest the player pays the quest's parallel start price, as the client does. A slot without
    /// a quest is refused with a BackendException.
    /// </summary>
    public class StartQuestResponseCreator : AUserResponseCreator<BackendGenericPair<string, List<int>>>
    {
        public StartQuestResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericPair<string, List<int>> request)
        {
            BackendMapReward quest = FindQuestSlot(user, request.valueOne).mapReward;
            RewardDefinition definition = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetRewardDefinition(quest.rewardDefinitionId);
            if (user.mapSlotList.Exists(slot => slot.mapReward != null && slot.mapReward.timeLeft > 0))
            {
                user.hardCurrency -= (int)definition.QuestDetails.StartParalellPrice;
            }

            quest.assignedHeroes = request.valueTwo;
            quest.timeLeft = definition.DurationInSeconds;
            return user;
        }
    }
}
