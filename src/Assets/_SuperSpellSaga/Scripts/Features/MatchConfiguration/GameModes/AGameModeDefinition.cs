/*
 * Base asset for a game mode: it pairs serialized settings with abstract hooks that subclasses
 * fill for conditions, participants, wave providers and arenas. SetupMatch builds an SSHMatch from
 * those hooks and a ticker, and the asset acts as its own grid creator. FinishMatch derives a
 * result from the players' kill and suicide flags, then dispatches grid clearing and
 * match-finished signals. Equality and hashing use only the id.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.InputRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.SpellChainRules;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Controllers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchIntro;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Game.Match;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes
{
	public abstract class AGameModeDefinition : ScriptableObject, IEquatable<AGameModeDefinition>, IGameMode, IGridCreator
	{
		/// <summary>
		/// Sole identity for Equals and GetHashCode; two assets sharing an id compare equal even if
		/// every other setting differs.
		/// </summary>
		[SerializeField]
		private ObscuredInt id;

		[SerializeField]
		private ObscuredString gameModeName;

		[SerializeField]
		private MatchGridDefinition gridConfiguration;

		[SerializeField]
		private MatchLevelingDefinition levelingConfig;

		[SerializeField]
		private ObscuredBool isMatchPauseable;

		[SerializeField]
		private ObscuredBool withRewards;

		[SerializeField]
		private ObscuredBool withTreasureBox;

		[SerializeField]
		private ObscuredBool providesStagePoints;

		[SerializeField]
		private ObscuredInt matchPhaseSuddenDeathTick;

		[SerializeField]
		private ObscuredInt matchPhaseDrawTick;

		public ObscuredBool ProvidesStagePoints => providesStagePoints;
		public abstract ObscuredInt RequiredPlayerCount { get; }
		public ObscuredBool WithRewards => withRewards;
		public ObscuredInt Id => id;
		public ObscuredString Name => gameModeName;

		public MatchGridDefinition GridConfiguration => gridConfiguration;

		public MatchLevelingDefinition LevelingConfig => levelingConfig;
		public ObscuredBool IsMatchPauseable => isMatchPauseable;
		public IGridCreator GridCreator => this;

		/// <summary>
		/// Returns a new DefaultSpellChainRuleSet on every read unless a subclass overrides it.
		/// </summary>
		public virtual ISpellChainRuleSet SpellChainRuleSet => new DefaultSpellChainRuleSet();

		public abstract EMatchTypes MatchType { get; }
		public ObscuredBool WithTreasureBox => withTreasureBox;
		public ObscuredInt MatchPhaseSuddenDeathTick => matchPhaseSuddenDeathTick;
		public ObscuredInt MatchPhaseDrawTick => matchPhaseDrawTick;
		public abstract EConnectionModes ConnectionMode { get; }
		public abstract List<IStateCondition> GetWinConditions();
		public abstract List<IStateCondition> GetTickConditions();
		public abstract ICardWaveProvider CreateWaveProvider(SuperSpellPlayer player);
		public abstract List<IMatchParticipant> GetMatchParticipants();
		public abstract IArenaProvider GetArenaProvider();

		public bool Equals(AGameModeDefinition other)
		{
			return id == other.id;
		}

		public override int GetHashCode()
		{
			return id.GetHashCode();
		}

		/// <summary>
		/// Null or any non-AGameModeDefinition object gives false; otherwise the comparison falls
		/// through to the id.
		/// </summary>
		public override bool Equals(object other)
		{
			var definition = other as AGameModeDefinition;
			if (definition != null)
			{
				return Equals(definition);
			}

			return false;
		}

		/// <summary>
		/// Every player's grid gets the same width and height from gridConfiguration unless a
		/// subclass overrides this.
		/// </summary>
		public virtual GameGrid CreateGrid(SuperSpellPlayer owner)
		{
			return new GameGrid(owner, gridConfiguration.GridWidth, gridConfiguration.GridHeight);
		}

		/// <summary>
		/// Empty by default, so a match has no turn conditions unless a subclass supplies them.
		/// </summary>
		public virtual List<IStateCondition> GetTurnConditions()
		{
			return new List<IStateCondition>();
		}

		/// <summary>
		/// Tick conditions feed the MatchTicker, while win and turn conditions go to the match.
		/// Each call invokes the hooks again, so every match gets its own condition lists.
		/// </summary>
		public virtual SSHMatch SetupMatch(MatchStateModel matchStateModel)
		{
			MatchTicker ticker = new MatchTicker(GetTickConditions());
			SSHMatch match = new SSHMatch(this, matchStateModel);
			match.SetConditions(GetWinConditions(), GetTurnConditions());
			match.SetMatchTicker(ticker);
			return match;
		}

		/// <summary>
		/// Walks the players in model order. A player who committed suicide becomes loser.
		/// Otherwise the player becomes winner when there is none yet, or when the current winner
		/// is killed and this player is not; the displaced winner then becomes loser. Any other
		/// non-suicide player becomes loser.
		/// </summary>
		protected virtual MatchResultVO CreateMatchResult()
		{
			var playerModel = GlobalContext.GetModel<IPlayerModel>();
			var players = playerModel.GetPlayers();
			SuperSpellPlayer winner = null;
			SuperSpellPlayer loser = null;
			ObscuredInt totalKills = 0;
			foreach (var player in players)
			{
				if (player.IsKilled)
				{
					// Counts killed players, not kills made by anyone.
					totalKills++;
				}
				if (!player.HasComittedSuicide)
				{
					if (winner == null || (winner.IsKilled && !player.IsKilled))
					{
						if (winner != null)
						{
							loser = winner;
						}
						winner = player;
					}
					else
					{
						loser = player;
					}
				}
				else
				{
					loser = player;
				}
			}

			// Sudden death is pending when there is no winner, when nobody was killed, or when the
			// winner was killed and shares the loser's suicide flag. Example: A and B both killed,
			// neither suicided: A is winner and B is loser, the winner is killed and the flags
			// match, so it is pending. With A alive and B killed, A wins outright.
			bool pendingSd = winner == null || totalKills == 0 ||
			                 ((winner.IsKilled && winner.HasComittedSuicide == loser.HasComittedSuicide));
			if (pendingSd)
			{
				// A pending result carries neither a winner nor a loser.
				loser = null;
				winner = null;
			}

			return new MatchResultVO(winner, loser, pendingSd, this);
		}

		/// <summary>
		/// The result is built before either signal fires. Grids are cleared before
		/// MatchFinishedSignal listeners run, and those listeners receive the same VO that is
		/// returned.
		/// </summary>
		public virtual MatchResultVO FinishMatch()
		{
			MatchResultVO resultVo = CreateMatchResult();

			GlobalContext.GetSignal<ClearAllGridsSignal>().Dispatch();
			GlobalContext.GetSignal<MatchFinishedSignal>().Dispatch(resultVo);

			return resultVo;
		}

		public MatchIntroView GetIntroView()
		{
			return matchIntro;
		}

		/// <summary>
		/// Serialized intro view returned by GetIntroView.
		/// </summary>
		[SerializeField]
		MatchIntroView matchIntro;

		/// <summary>
		/// Empty by default; subclasses override it to add their own steps to the loader.
		/// </summary>
		public virtual void AddCustomLoadingSteps(Loader loader) {}
	}
}
