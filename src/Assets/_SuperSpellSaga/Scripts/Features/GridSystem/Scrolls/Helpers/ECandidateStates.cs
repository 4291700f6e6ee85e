namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers {
	/// <summary>
	/// How an entry stands toward the spell chain being built; the animator reads it as an int.
	/// </summary>
	public enum ECandidateStates {
		None,
		Selectable,
		Candidate,
	}
}
