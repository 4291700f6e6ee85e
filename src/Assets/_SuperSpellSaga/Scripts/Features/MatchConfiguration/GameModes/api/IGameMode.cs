/*
 * Contract a game mode fulfils to describe and run a match. It supplies fixed settings such as id,
 * name, reward and treasure box flags, connection mode, required player count, phase ticks, grid
 * and leveling definitions, and whether pausing is allowed. It also provides the spell chain rule
 * set, the grid creator, the arena provider and the intro view. Its methods build an SSHMatch from
 * a MatchStateModel, list the participants, add custom steps to a Loader, and return a
 * MatchResultVO when the match finishes.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api {
	public interface IGameMode {
		ObscuredInt Id { get; }
		ObscuredString Name { get; }
		ObscuredBool ProvidesStagePoints { get; }
		ObscuredBool WithRewards { get; }
		ObscuredBool WithTreasureBox { get; }
		EConnectionModes ConnectionMode { get; }
		ObscuredInt RequiredPlayerCount { get; }
		/// <summary>
		/// The sudden death and draw phase thresholds are both given as match ticks.
		/// </summary>
		ObscuredInt MatchPhaseSuddenDeathTick { get; }
		ObscuredInt MatchPhaseDrawTick { get; }
		MatchGridDefinition GridConfiguration { get; }
		MatchLevelingDefinition LevelingConfig { get; }
		ObscuredBool IsMatchPauseable { get; }
		
		ISpellChainRuleSet SpellChainRuleSet { get; }
		IGridCreator GridCreator { get; }

		SSHMatch SetupMatch(MatchStateModel matchStateModel);
		MatchResultVO FinishMatch();
		List<IMatchParticipant> GetMatchParticipants();
		IArenaProvider GetArenaProvider();
		EMatchTypes MatchType { get; }
		MatchIntroView GetIntroView();
		void AddCustomLoadingSteps(Loader loader);
	}
}
