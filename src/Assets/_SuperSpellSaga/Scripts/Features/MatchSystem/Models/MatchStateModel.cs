/*
 * Holds the mutable state of one match, with timing, tick and turn counters, phase and flags, as
 * plain properties with no logic. Commands and services share one instance of it;
 * MatchTickService, for example, reads CurrentTick and LastTickTimeStamp to turn tick numbers into
 * seconds.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Extensions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Models.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models
{
	public class MatchStateModel : AModel, IMatchStateModel
	{
		public float MatchStartTime { get; set; }
		public EMatchStates MatchState { get; set; }
		public EMatchPhases MatchPhase { get; set; }
		public ObscuredInt CurrentTick { get; set; }
		public ObscuredInt CurrentTurn { get; set; }
        public ObscuredInt TicksOfTurn { get; set; }

		public ObscuredFloat TurnTimeStamp { get; set; }
		public ObscuredBool IsSynching { get; set; }
		public ObscuredBool TimeOutEnabled { get; set; }

		/// <summary>
		/// Compared with Time.time to measure how far into the current tick the match is.
		/// </summary>
		public float LastTickTimeStamp { get; set; }
        public bool IsMatchRunning { get; set; }
	}
}
