// Stands in for the game's server, which is not part of this build: the offline connection's
// answer to "quest/start".
using System.Collections.Generic;

using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Network.Data;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Network.Requests
{
    /// <summary>
    /// Starts the quest of a map slot (slot id, the heroes' definition ids, -1 for an empty
    /// place): the heroes are assigned and the quest's time left is its duration. A slot without a
    /// quest is refused with a BackendException.
    /// </summary>
    public class StartQuestResponseCreator : AUserResponseCreator<BackendGenericPair<string, List<int>>>
    {
        public StartQuestResponseCreator(GetUserDataResponseCreator userData) : base(userData)
        {
        }

        protected override object CreateResponse(BackendUser user, BackendGenericPair<string, List<int>> request)
        {
            BackendMapReward quest = FindQuestSlot(user, request.valueOne).mapReward;
            quest.assignedHeroes = request.valueTwo;
            quest.timeLeft = GlobalContext.GetModel<GameDatabaseModel>().Datbase.GetRewardDefinition(quest.rewardDefinitionId).DurationInSeconds;
            return user;
        }

    }
}
