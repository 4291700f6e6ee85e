// Stands in for the game's server, which is not part of this build: the base of the offline
// connection's answers that read or change the player it keeps.
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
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
        /// Keeps the public profile's score, the player's progress score as the leaderboard reads it:
        /// the map points of the player's stage plus its stage points.
        /// </summary>
        protected static void KeepScore(BackendUser user)
        {
            user.publicProfile.score = GetArea(user).Stages.Find(stage => stage.Id == user.stageDefinitionId).MapPoints + user.stagePoints;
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
    }
}
