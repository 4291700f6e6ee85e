namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers {
	/// <summary>
	/// What happened to a grid entry.
	/// </summary>
	public enum EGridEntryEventTypes {
		Spawn,
		Move,
		Destroy,
	}
}
