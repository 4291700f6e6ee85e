/*
 * Declares the match state read model: coarse state and fine phase, tick and turn counters,
 * timestamps, and sync and timeout flags. Only IsSynching has a setter. LastTickTimeStamp is a
 * plain float, while TurnTimeStamp is obscured.
 */
using GameUtilities.Communication.Models.api;

using CodeStage.AntiCheat.ObscuredTypes;

using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api
{
	public interface IMatchStateModel : IModel
	{
		EMatchStates MatchState { get; }
		EMatchPhases MatchPhase { get; }

		ObscuredInt CurrentTick 		    { get; }
		ObscuredInt CurrentTurn 		    { get; }
        ObscuredInt TicksOfTurn 		    { get; }

        ObscuredFloat TurnTimeStamp         { get; }
		float LastTickTimeStamp 		    { get; }

		ObscuredBool IsSynching { get; set; }
		ObscuredBool TimeOutEnabled { get; }

		bool IsMatchRunning { get; }
	}
}
