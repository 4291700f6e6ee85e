/*
 * Sets up an offline one-player match against a bot picked by the local character's Elo.
 * GetMatchParticipants adds the local player with a fresh seed and then a bot with a generated id,
 * with services fetched from GlobalContext. The wave provider, win conditions and tick conditions
 * follow the same pattern as the area boss mode. The arena comes from the serialized default
 * unless OverrideArenaProvider has stored a different one before GetArenaProvider is called.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match.Conditions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.StateMachines.api;
using UnityEngine;
using GlobalContext = GameUtilities.Communication.Registries.impl.GlobalContext;
using LocalPlayerState = Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models.IGameState;
using LocalPlayerService = Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services.MapProgressService;
using PlayerIdGenerator = Assets._SuperSpellSaga.Scripts.Features.Core.Services.PlayerIdGenerator;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes
{
    [CreateAssetMenu (fileName = "GameMode_Bot",menuName = "SuperSpellSaga/Game Modes/Bot Mode",order = 1)]
    public class BotGameModeDefinition : AGameModeDefinition
    {
        [SerializeField] 
        private AArenaProviderDefinition defaultArenaProvider;

        [SerializeField]
        private BotDefinition preselectedBotDefinition;
        
        /// <summary>
        /// Runtime override, set only through OverrideArenaProvider; while it is null the
        /// serialized defaultArenaProvider is used.
        /// </summary>
        private IArenaProvider arenaProvider;
        
        public override EMatchTypes MatchType
        {
            get { return EMatchTypes.BotMatch; }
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
            // The deck provider is wrapped by PlayerLevelWaveProvider, and both receive the
            // player's deck and seed.
            ICardWaveProvider deckCardWaveProvider = new DeckCardWaveProvider(player.CardDeck, player.Seed);
            return new PlayerLevelWaveProvider(deckCardWaveProvider, player.CardDeck, player.Seed);
        }
        public override List<IMatchParticipant> GetMatchParticipants()
        {
            List<IMatchParticipant> matchParticipants = new List<IMatchParticipant>();

            RandomGenerator randomGenerator = GlobalContext.GetService<RandomGenerator>();
        
            // A new seed is drawn for the local participant each time the participant list is
            // built.
            ObscuredInt localSeed = randomGenerator.GenerateSeed();
            PlayerProfileVO localProfile = GlobalContext.GetModel<LocalPlayerState>().Profile;
            PlayerMatchParticipant localPlayer = new PlayerMatchParticipant(localSeed, true,localProfile);
            matchParticipants.Add(localPlayer);
            
            PlayerIdGenerator playerIdGenerator = GlobalContext.GetService<PlayerIdGenerator>();
            PlayerId opponentPlayerId = playerIdGenerator.GenerateId();
            
            BotDefintionService botDefintionService = GlobalContext.GetService<BotDefintionService>();
            // The bot definition is chosen by BotDefintionService from the local character's Elo,
            // so it can change as that Elo changes.
            BotDefinition botDefinition = botDefintionService.GetAppropriatedBotByPlayerProgress(localProfile.ActiveCharacter.Elo);
            LocalPlayerService difficultyService = GlobalContext.GetService<LocalPlayerService>();
            int areaId = difficultyService.GetCurrentAreaId();
            // The bot is non-local and gets the same Elo and current area id, but a null name,
            // unlike the area boss mode.
            BotMatchParticipant botParticipant = new BotMatchParticipant(opponentPlayerId, botDefinition,false, localProfile.ActiveCharacter.Elo, areaId, null);
            matchParticipants.Add(botParticipant);
            return matchParticipants;
        }

        public override List<IStateCondition> GetWinConditions()
        {
            // The match is decided when either the alive-count condition (count 2) fails or the
            // timeout fires.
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
        /// <summary>
        /// The override persists on this definition instance until replaced, and passing null
        /// brings back the default arena.
        /// </summary>
        public void OverrideArenaProvider(IArenaProvider arenaProvider)
        {
            this.arenaProvider = arenaProvider;
        }

        public override IArenaProvider GetArenaProvider()
        {
            // For example, with no override stored this returns defaultArenaProvider, and after
            // OverrideArenaProvider(p) it returns p.
            return arenaProvider ?? defaultArenaProvider;
        }
    }
}
