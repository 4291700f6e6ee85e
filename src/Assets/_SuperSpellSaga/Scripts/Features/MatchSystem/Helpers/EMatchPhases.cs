namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers
{
	public enum EMatchPhases
	{
		// ONLY WORKS PROPERLY WHEN ENUM ELEMENTS DON'T CHANGE THEIR INT VALUES
		UNDEFINED = 0,
		/// <summary>
		/// Values are implicit and follow declaration order, so inserting or reordering members
		/// shifts every later int value.
		/// </summary>
		PREPARING,
		CONNECTING,
		SEARCH_FOR_GAME,
		WAIT_FOR_START,
		STARTED,

		/// <summary>
		/// The PHASE_ members run per turn, between STARTED and GAME_ENDING.
		/// </summary>
		PHASE_NEWTURN,
		PHASE_HANDSHAKE,
		PHASE_PLAYER_STARTNEWTURN,
		PHASE_REFILL_GRID,
		PHASE_WAIT_FOR_INPUT,
		PHASE_EXECUTE_TICKS,

		GAME_ENDING,
		GAME_OVER
	}
}
