/*
 * Sets up an offline one-player match against the boss bot of the area in the local profile.
 * GetMatchParticipants builds the local participant with a fresh seed and a bot participant from
 * that area's AreaBoss, with every service and model fetched from GlobalContext. The match ends
 * when the EnoughParticipantsAliveCondition with a count of 2 stops holding or the match times
 * out, and ticks run only while the match is running. FinishMatch lets the base class compute the
 * result and broadcasts it. For a local win that is not a draw, with rewards enabled, it then
 * requests boss rewards from the backend and applies them when the response arrives.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match.Conditions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.StateMachines.api;
using Galbezo.Scripts.Logger;
using UnityEngine;
using GlobalContext = GameUtilities.Communication.Registries.impl.GlobalContext;
using LocalPlayerState = Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models.IGameState;
using MapProgressService = Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services.MapProgressService;
using PlayerIdGenerator = Assets._SuperSpellSaga.Scripts.Features.Core.Services.PlayerIdGenerator;
using DefinitionModel = Assets._SuperSpellSaga.Scripts.Features.Common.Services.GameDatabaseModel;
using LocalizationService = Assets._SuperSpellSaga.Scripts.Features.Localization.Services.LocalizationService;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes
{
    [CreateAssetMenu (fileName = "GameMode_AreaBoss",menuName = "SuperSpellSaga/Game Modes/Area Boss",order = 1)]
    public class AreaBossGameModeDefinition : AGameModeDefinition
    {
        /// <summary>
        /// One logger is shared by every instance and is used only by FinishMatch.
        /// </summary>
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AreaBossGameModeDefinition));

        /// <summary>
        /// Assigned in the asset inspector and returned unchanged by GetArenaProvider, so an asset
        /// left without one yields null.
        /// </summary>
        [SerializeField] 
        private AArenaProviderDefinition arenaProvider;
        public override EMatchTypes MatchType
        {
            get { return EMatchTypes.BossMatch; }
        }
        public override ObscuredInt RequiredPlayerCount
        {
            get { return 1;  }
        }
        public override EConnectionModes ConnectionMode
        {
            get { return EConnectionModes.Offline; }
        }
        public override ICardWaveProvider CreateWaveProvider(SuperSpellPlayer player)
        {
            // The deck-based provider and its PlayerLevelWaveProvider wrapper get the same deck
            // and seed, so both use one random sequence per player.
            ICardWaveProvider deckCardWaveProvider = new DeckCardWaveProvider(player.CardDeck, player.Seed);
            return new PlayerLevelWaveProvider(deckCardWaveProvider, player.CardDeck, player.Seed);
        }
        public override List<IMatchParticipant> GetMatchParticipants()
        {
            List<IMatchParticipant> matchParticipants = new List<IMatchParticipant>();

            RandomGenerator randomGenerator = GlobalContext.GetService<RandomGenerator>();
        
            // Each call draws a new seed, so every match built from this definition starts the
            // local player from a different sequence.
            ObscuredInt localSeed = randomGenerator.GenerateSeed();
            PlayerProfileVO localProfile = GlobalContext.GetModel<LocalPlayerState>().Profile;
            PlayerMatchParticipant localPlayer = new PlayerMatchParticipant(localSeed, true,localProfile);
            matchParticipants.Add(localPlayer);
            
            PlayerIdGenerator playerIdGenerator = GlobalContext.GetService<PlayerIdGenerator>();
            PlayerId opponentPlayerId = playerIdGenerator.GenerateId();
            
            DefinitionModel definitionModel = GlobalContext.GetModel<DefinitionModel>();
            // The boss comes from the area definition that the profile's AreaDefinitionId points
            // to, not from the area id read below.
            AreaDefinition areaDefinition = definitionModel.Datbase.GetAreaDefinition(localProfile.AreaDefinitionId.Value);
            BotDefinition botDefinition = areaDefinition.AreaBoss;
            MapProgressService difficultyService = GlobalContext.GetService<MapProgressService>();
            int areaId = difficultyService.GetCurrentAreaId();
            LocalizationService localizationService = GlobalContext.GetService<LocalizationService>();
            // The boss's display name is looked up from its character name key; only this mode
            // passes a name to the bot participant.
            string characterName = localizationService.GetText(botDefinition.BotCharacter.Details.CharacterName, (string) null);
            // The bot is marked non-local and is given the local character's Elo and the current
            // area id.
            BotMatchParticipant botParticipant = new BotMatchParticipant(opponentPlayerId, botDefinition, false, localProfile.ActiveCharacter.Elo, areaId, characterName);
            matchParticipants.Add(botParticipant);
            return matchParticipants;
        }

        public override List<IStateCondition> GetWinConditions()
        {
            // A single OrCondition, so either branch on its own is enough to decide the match.
            return new List<IStateCondition>
            {
                new OrCondition(
                    new NotCondition(new EnoughParticipantsAliveCondition(GlobalContext.GetModel<Assets._SuperSpellSaga.Scripts.Features.Common.api.IPlayerModel>(), 2)),
                    new MatchTimeoutCondition()
                )
            };
        }   

        public override List<IStateCondition> GetTickConditions()
        {
            return new List<IStateCondition>
            {
                new IsMatchRunningCondition(GlobalContext.GetModel<Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api.IMatchStateModel>()),
            };
        }

        public override IArenaProvider GetArenaProvider()
        {
            return arenaProvider;
        }
        public override MatchResultVO FinishMatch()
        {
            LOGGER.LogInfo("Finishing Boss Match!");
            MatchResultVO result = base.FinishMatch();
            // The result signal is sent for every outcome, including draws and losses, before
            // rewards are checked.
            GlobalContext.GetSignal<ProcessPvPMatchResultSignal>().Dispatch(result);

            // IsDraw is tested before Winner is read, and rewards also need WithRewards to be set
            // on this definition.
            if (!result.IsDraw && result.Winner.IsLocalPlayer && WithRewards)
            {
                // The request runs asynchronously, so FinishMatch returns the result before the
                // profile or rewards are updated.
                GetAreaBossRewardBackendRequest.SendRequest<BackendRewardResult>(result, false).Then(
                    delegate(BackendRewardResult backendRewardResult)
                    {
                        LocalPlayerState localPlayer = GlobalContext.GetModel<LocalPlayerState>();
                        PlayerProfileVO profileVO = localPlayer.Profile;
                        // The cached profile object is updated in place from the backend user
                        // data, then broadcast so listeners can refresh.
                        NetworkParser.UpdateUserProfile(profileVO, backendRewardResult.user);
                        GlobalContext.GetSignal<Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals.PlayerProfileUpdatedSignal>().Dispatch(profileVO);
                        
                        List<IReward> rewards = NetworkParser.ParseBackendRewardResult(backendRewardResult, profileVO);
                        // The parsed rewards are grouped as one MATCH_REWARD and tagged as a boss
                        // match before RewardsReceivedSignal is sent.
                        Reward reward = new Reward(EConditionType.MATCH_REWARD, rewards);
                        RewardDetails.MatchType.Set(reward, EMatchTypes.BossMatch);   
                        GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);

                    }).Catch(delegate(Exception ex)
                {
                // A failed request is only reported through BackendRequestFailedSignal, so the
                // local profile keeps its previous state.
                GlobalContext.GetSignal<Assets._SuperSpellSaga.Scripts.Network.Signals.BackendRequestFailedSignal>()
                    .Dispatch<CollectMapRewardBackendRequest>(ex);
                });
            }    
            return result;
        }
    }
}
