/*
 * Defines the PvP match mode as a Unity asset. It builds the participant list from the Photon
 * room, falls back to the local profile when no room players qualify, and pads the list with bots
 * matched to the player's Elo until the required count is reached. It also supplies the win, tick
 * and turn conditions and the card wave provider for the match. When the match finishes, it
 * dispatches the result and sends an asynchronous backend reward request for the winning side.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using Assets._SuperSpellSaga.Scripts.Game.Match.Conditions;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using Galbezo.Scripts.Logger;
using Galbezo.Scripts.Logger.Impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes {
    /// <summary>
    /// CreateAssetMenu lets designers create instances of this mode in the editor, and the
    /// serialized fields below are set on each asset.
    /// </summary>
    [CreateAssetMenu(fileName = "GameMode_PvP", menuName = "SuperSpellSaga/Game Modes/PvP Mode", order = 1)]
    public class PvPGameModeDefinition : AGameModeDefinition {
        /// <summary>
        /// Target size of the participant list; AddBots fills any gap up to this number, so with
        /// the default of 2 and only the local player present, exactly one bot is added.
        /// </summary>
        [SerializeField]
        private ObscuredInt requiredPlayerCount = 2;
        [Obsolete]
        [SerializeField]
        private ObscuredFloat maximalMatchmakingDuration = 5;
        [SerializeField]
        private int maximalPhotonPlayerLifeTime = 5;
        [SerializeField]
        private AArenaProviderDefinition arenaProvider = null;

        public override EMatchTypes MatchType {
            get { return EMatchTypes.PvPMatch; }
        }

        public override ObscuredInt RequiredPlayerCount {
            get { return this.requiredPlayerCount; }
        }

        [Obsolete]
        public ObscuredFloat MaximalMatchmakingDuration {
            get { return this.maximalMatchmakingDuration; }
        }

        public int MaximalPhotonPlayerLifeTime {
            get { return this.maximalPhotonPlayerLifeTime; }
        }

        /// <summary>
        /// Read from Photon's offline flag on every call, so it reports Offline once
        /// GetTheMatchParticipants has switched to offline mode after finding an inactive opponent.
        /// </summary>
        public override EConnectionModes ConnectionMode {
            get {
                return PhotonNetwork.offlineMode ? EConnectionModes.Offline : EConnectionModes.Online;
            }
        }

        public override IArenaProvider GetArenaProvider() {
            return this.arenaProvider;
        }

        public override List<IMatchParticipant> GetMatchParticipants() {
            return this.GetTheMatchParticipants();
        }

        /// <summary>
        /// A single OR condition: it is satisfied either when the alive-participant check with a
        /// threshold of 2 is not met or when the match timeout condition holds.
        /// </summary>
        public override List<IStateCondition> GetWinConditions() {
            return new List<IStateCondition> {
                new OrCondition(
                    new NotCondition(new EnoughParticipantsAliveCondition(GlobalContext.GetModel<IPlayerModel>(), 2)),
                    new MatchTimeoutCondition()
                )
            };
        }

        public override List<IStateCondition> GetTickConditions() {
            return new List<IStateCondition> {
                new IsMatchRunningCondition(GlobalContext.GetModel<IMatchStateModel>())
            };
        }

        /// <summary>
        /// Returns two separate conditions: player sync against the match state, and receipt of the
        /// first handshake.
        /// </summary>
        public override List<IStateCondition> GetTurnConditions() {
            return new List<IStateCondition> {
                new PlayerInSyncCondition(GlobalContext.GetModel<IPlayerModel>(), GlobalContext.GetModel<IMatchStateModel>()),
                new FirstHandshakeReceivedCondition(GlobalContext.GetModel<IPlayerModel>())
            };
        }

        /// <summary>
        /// Both providers are built from the same deck and the player's own seed; the deck-based
        /// provider is passed into PlayerLevelWaveProvider as the one it wraps.
        /// </summary>
        public override ICardWaveProvider CreateWaveProvider(SuperSpellPlayer player) {
            ICardWaveProvider deckCardWaveProvider = new DeckCardWaveProvider(player.CardDeck, player.Seed);
            return new PlayerLevelWaveProvider(deckCardWaveProvider, player.CardDeck, player.Seed);
        }

        public override SSHMatch SetupMatch(MatchStateModel matchStateModel) {
            Debug.Log("[PvP Game Mode] Setup match");
            return base.SetupMatch(matchStateModel);
        }

        /// <summary>
        /// Runs base.FinishMatch first so the result exists, then dispatches it, then starts a
        /// reward request when a branch matches; the request is asynchronous, so the result is
        /// returned before any reward arrives.
        /// </summary>
        public override MatchResultVO FinishMatch() {
            LOGGER.LogInfo("Finishing PvP Match!");
            MatchResultVO matchResult = base.FinishMatch();

            // Dispatched for every result, draws included, before any backend request is made.
            GlobalContext.GetSignal<ProcessPvPMatchResultSignal>()
                .Dispatch(matchResult);

            // Local win with rewards enabled: the backend response updates the stored profile, is
            // parsed into rewards, is tagged with this mode's match type, and is then announced
            // through the rewards-received and match-won signals, in that order.
            if (!matchResult.IsDraw && matchResult.Winner.IsLocalPlayer && this.WithRewards) {
                GetMatchRewardBackendRequest.SendRequest<BackendRewardResult>(matchResult, false)
                    .Then(backendRewardResult => {
                        var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
                        NetworkParser.UpdateUserProfile(playerProfile, backendRewardResult.user);
                        GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);

                        List<IReward> rewards = NetworkParser.ParseBackendRewardResult(backendRewardResult, playerProfile);
                        var rewardCondition = new Reward(EConditionType.MATCH_REWARD, rewards);

                        // Tags the reward with the PvP match type so listeners can tell which mode
                        // granted it.
                        RewardDetails.MatchType.Set(rewardCondition, this.MatchType);

                        GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(rewardCondition);
                        GlobalContext.GetSignal<MatchWonSignal>().Dispatch(matchResult, rewardCondition);
                    })
                    .Catch(ex => {
                        // Request failures are reported through the backend-failure signal instead
                        // of being thrown.
                        GlobalContext.GetSignal<BackendRequestFailedSignal>().Dispatch<CollectMapRewardBackendRequest>(ex);
                    });
            }
            else if (!matchResult.IsDraw && this.WithRewards && matchResult.Winner.PlayerProfile.HeroId.Equals("Bot")) {
                GetMatchRewardBackendRequest.SendRequest<BackendRewardResult>(matchResult, false)
                    .Then(result => {
                        var playerProfile = GlobalContext.GetModel<IGameState>().Profile;
                        NetworkParser.UpdateUserProfile(playerProfile, result.user);
                        GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(playerProfile);
                    })
                    .Done();
            }

            return matchResult;
        }

        /// <summary>
        /// Online and connected: each Photon player that is local or still active becomes a
        /// participant, with its seed and profile taken from a MatchClient. An inactive remote
        /// player makes the client disconnect and switch to offline mode, and the loop goes on with
        /// the remaining entries.
        /// </summary>
        private List<IMatchParticipant> GetTheMatchParticipants() {
            Debug.Log("[PvP GameMode] Setup online match");
            List<IMatchParticipant> matchParticipants = new List<IMatchParticipant>();
            if (!PhotonNetwork.offlineMode && PhotonNetwork.connectedAndReady) {
                foreach (PhotonPlayer photonPlayer in PhotonNetwork.playerList) {
                    if (photonPlayer.IsLocal || !photonPlayer.IsInactive) {
                        MatchClient matchClient = new MatchClient(photonPlayer);
                        matchParticipants.Add(new PlayerMatchParticipant(matchClient.Seed, photonPlayer.IsLocal, matchClient.PlayerProfile));
                    }
                    else {
                        Debug.LogWarning("Opponent client is inactive on match start. Disconnect and continue with bots.");
                        PhotonNetwork.Disconnect();
                        PhotonNetwork.offlineMode = true;
                    }
                }
            }

            // Covers offline mode, a connection that is not ready, and rooms where no player
            // qualified, so the local player is always present before bots are added.
            if (matchParticipants.Count == 0) {
                AddLocalUserMatchParticipant(matchParticipants);
            }

            // Bots fill the gap after human players have been added, so real opponents take slots
            // first.
            AddBots(matchParticipants);
            return matchParticipants;
        }

        /// <summary>
        /// The local participant gets a fresh seed from the shared RandomGenerator, unlike room
        /// players, whose seed comes from MatchClient.
        /// </summary>
        private static void AddLocalUserMatchParticipant(List<IMatchParticipant> participants) {
            var randomGenerator = GlobalContext.GetService<RandomGenerator>();
            var player = GlobalContext.GetModel<IGameState>().Profile;
            participants.Add(new PlayerMatchParticipant(randomGenerator.GenerateSeed(), true, player));
        }

        private IEnumerable<IMatchParticipant> GetOfflineMatchParticipants() {
            Debug.Log("[PvP GameMode] Offline mode -> Setup offline match");
            List<IMatchParticipant> matchParticipants = new List<IMatchParticipant>();

            var randomGenerator = GlobalContext.GetService<RandomGenerator>();
            var player = GlobalContext.GetModel<IGameState>().Profile;
            matchParticipants.Add(new PlayerMatchParticipant(randomGenerator.GenerateSeed(), true, player));
            this.AddBots(matchParticipants);
            return matchParticipants;
        }

        /// <summary>
        /// Adds one bot per missing slot, from the current count up to requiredPlayerCount.
        /// Example: 1 participant and a requirement of 2 gives i = 1 only, so one bot is added; at
        /// or above the requirement, nothing is added.
        /// </summary>
        private void AddBots(List<IMatchParticipant> participants) {
            PlayerProfileVO local = GlobalContext.GetModel<IGameState>().Profile;
            for (int i = participants.Count; i < this.requiredPlayerCount; i++) {
                var botPlayerId = GlobalContext.GetService<PlayerIdGenerator>().GenerateId();
                // Each bot gets a new id, a definition chosen from the local active character's
                // Elo, that same Elo, and the local player's area id.
                participants.Add(new Features.BotSystem.Entities.BotMatchParticipant(botPlayerId, GlobalContext.GetService<Features.BotSystem.Services.BotDefintionService>().GetAppropriatedBotByPlayerProgress(local.ActiveCharacter.Elo), false, local.ActiveCharacter.Elo, local.AreaId));
            }
        }

        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(PvPGameModeDefinition));

    }
}
