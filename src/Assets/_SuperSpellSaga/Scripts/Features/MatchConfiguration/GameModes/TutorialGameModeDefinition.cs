/*
 * Defines the single-player tutorial mode as a Unity asset. Progress is stored in ObscuredPrefs
 * under "tutorial_level_index", and the current level is chosen from that progress on enable and
 * again before participants are built. A match pits the local player against the level's scripted
 * opponent, using wave providers built from the level's predefined decks and waves. At setup, a
 * tutorial controller is spawned and started; a local win stores the next level index.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.CardDeck;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using Assets._SuperSpellSaga.Scripts.Game.Match.Conditions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using Galbezo.Scripts.Logger;
using Galbezo.Scripts.Logger.Impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes {
    [CreateAssetMenu(fileName = "GameMode_Tutorial", menuName = "SuperSpellSaga/Game Modes/Tutorial Mode", order = 1)]
    public class TutorialGameModeDefinition : AGameModeDefinition {
        [SerializeField]
        private List<TutorialLevelDefinition> tutorialLevels;
        [SerializeField]
        private AGameModeDefinition fallbackGameMode;
        [SerializeField]
        private TutorialController tutorialControllerPrefab = null;

        public override EMatchTypes MatchType {
            get { return EMatchTypes.TutorialMatch; }
        }

        /// <summary>
        /// Fixed at 1 for this mode, independent of the participants GetMatchParticipants returns.
        /// </summary>
        public override ObscuredInt RequiredPlayerCount {
            get { return 1; }
        }

        public TutorialLevelDefinition CurrentTutorialLevel { get; set; }

        public List<TutorialLevelDefinition> TutorialLevels {
            get { return this.tutorialLevels; }
        }

        /// <summary>
        /// Returns -1 when nothing has been stored yet, so before the first win the search selects
        /// the first level in the list.
        /// </summary>
        public ObscuredInt PlayerLevelProgress {
            get {
                return ObscuredPrefs.GetInt("tutorial_level_index", -1);
            }
        }

        /// <summary>
        /// Compares progress with the last level in the list. Example: a last LevelIndex of 3 and a
        /// stored progress of 4 gives true. The list must be non-empty.
        /// </summary>
        public ObscuredBool HasFinishedTutorial {
            get {
                return this.PlayerLevelProgress > this.tutorialLevels[this.tutorialLevels.Count - 1].LevelIndex;
            }
        }

        public override EConnectionModes ConnectionMode {
            get { return EConnectionModes.Offline; }
        }

        /// <summary>
        /// Unity calls this when the asset is enabled, so CurrentTutorialLevel is set before any
        /// match uses it.
        /// </summary>
        private void OnEnable() {
            this.UpdateCurrentTutorial();
        }

        /// <summary>
        /// Walks the list in order and stops at the first level whose LevelIndex is at least the
        /// stored progress, or at the last level. Example: indices 0, 1, 2 with progress 1 select
        /// index 1; progress 5 selects the last level. The do-while reads the first entry
        /// unconditionally, so an empty list throws.
        /// </summary>
        private void UpdateCurrentTutorial() {
            TutorialLevelDefinition currentLevel = null;
            int index = 0;

            do {
                currentLevel = this.tutorialLevels[index++];
            } while(currentLevel.LevelIndex < this.PlayerLevelProgress && index < this.tutorialLevels.Count);

            this.CurrentTutorialLevel = currentLevel;
        }
        
        public override ICardWaveProvider CreateWaveProvider(SuperSpellPlayer player) {
            return player.IsLocalPlayer
                ? this.CreateLocalPlayerWaveProvider(player)
                : this.CreateBotPlayerWaveProvider(player);
        }

        /// <summary>
        /// The bot draws from its own deck using the level's seed; predefined bot waves, when
        /// present, wrap that provider.
        /// </summary>
        private ICardWaveProvider CreateBotPlayerWaveProvider(SuperSpellPlayer player) {
            ICardWaveProvider waveProvider = new DeckCardWaveProvider(player.CardDeck, this.CurrentTutorialLevel.RandomSeed);

            if (this.CurrentTutorialLevel.PredefinedBotWaves.Count > 0) {
                waveProvider = new TutorialCardWaveProvider(this.CurrentTutorialLevel.PredefinedBotWaves, waveProvider);
            }

            return waveProvider;
        }

        private ICardWaveProvider CreateLocalPlayerWaveProvider(SuperSpellPlayer localPlayer) {
            ICardWaveProvider waveProvider;

            // A non-empty predefined deck replaces the player's real deck, and each of its cards
            // is built as a SimpleSpellCard with 1 as the first argument.
            if (this.CurrentTutorialLevel.PredefinedPlayerDeck.Length > 0) {
                var predefinedDeck = new SpellCardDeck();
                foreach (var predefinedCard in this.CurrentTutorialLevel.PredefinedPlayerDeck) {
                    predefinedDeck.Add(new SimpleSpellCard(1, predefinedCard));
                }

                waveProvider = new DeckCardWaveProvider(predefinedDeck, this.CurrentTutorialLevel.RandomSeed);
            }
            else {
                waveProvider = new DeckCardWaveProvider(localPlayer.CardDeck, this.CurrentTutorialLevel.RandomSeed);
            }

            // Predefined player waves wrap whichever deck provider was chosen, and that provider
            // is passed in as the second argument.
            if (this.CurrentTutorialLevel.PredefinedWaves.Count > 0) {
                waveProvider = new TutorialCardWaveProvider(this.CurrentTutorialLevel.PredefinedWaves, waveProvider);
            }

            return waveProvider;
        }

        public override List<IMatchParticipant> GetMatchParticipants() {
            // Refreshed here because FinishMatch may have stored new progress since OnEnable ran.
            this.UpdateCurrentTutorial();
            var matchParticipants = new List<IMatchParticipant>();
            // A RandomSeed of -1 means the level has no fixed seed, so a fresh one is generated.
            var randomSeed = this.CurrentTutorialLevel.RandomSeed != -1
                ? this.CurrentTutorialLevel.RandomSeed
                : GlobalContext.GetService<RandomGenerator>().GenerateSeed();
            var playerProfile = GlobalContext.GetModel<IGameState>().Profile;

            matchParticipants.Add(new PlayerMatchParticipant(randomSeed, true, playerProfile));
            matchParticipants.Add(new Features.BotSystem.Entities.TutorialBotMatchParticipant(this.CurrentTutorialLevel.Opponent));

            return matchParticipants;
        }

        /// <summary>
        /// Only the alive-participant condition with a threshold of 2 applies here; there is no
        /// timeout condition.
        /// </summary>
        public override List<IStateCondition> GetWinConditions() {
            return new List<IStateCondition> {
                new NotCondition(new EnoughParticipantsAliveCondition(GlobalContext.GetModel<Assets._SuperSpellSaga.Scripts.Features.Common.api.IPlayerModel>(), 2))
            };
        }

        public override List<IStateCondition> GetTickConditions() {
            return new List<IStateCondition> {
                new IsMatchRunningCondition(GlobalContext.GetModel<IMatchStateModel>())
            };
        }

        public override SSHMatch SetupMatch(MatchStateModel matchStateModel) {
            // A fixed level seed is pushed into the shared RandomGenerator before the base setup
            // runs.
            if (this.CurrentTutorialLevel.RandomSeed != -1) {
                GlobalContext.GetService<RandomGenerator>().SetSeed(this.CurrentTutorialLevel.RandomSeed);
            }

            // The controller is instantiated from the prefab, given the level's step sequence and
            // started before the start signal is dispatched.
            var tutorialController = Instantiate(this.tutorialControllerPrefab);
            tutorialController.RegisterSteps(this.CurrentTutorialLevel.TutorialSequence);
            tutorialController.StartTutorial();

            GlobalContext.GetSignal<StartTutorialMatchSignal>().Dispatch(this.CurrentTutorialLevel);

            return base.SetupMatch(matchStateModel);
        }
        public override MatchResultVO FinishMatch() {
            MatchResultVO matchResult = base.FinishMatch();
            GlobalContext.GetSignal<FinishTutorialMatchSignal>().Dispatch(this.CurrentTutorialLevel);

            // Winner is null-checked before use. Storing LevelIndex + 1 (for example, winning
            // level 2 stores 3) makes the next UpdateCurrentTutorial move on to the following
            // level.
            if (matchResult.Winner != null && matchResult.Winner.IsLocalPlayer) {
                Debug.Log("[Tutorial GameMode] Tutorial level won!");
                ObscuredPrefs.SetInt("tutorial_level_index", this.CurrentTutorialLevel.LevelIndex + 1);
            }

            return matchResult;
        }

        /// <summary>
        /// The arena comes from the current level instead of from a field on this asset.
        /// </summary>
        public override IArenaProvider GetArenaProvider() {
            return this.CurrentTutorialLevel.GetArenaProvider();
        }

    }
}
