namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers {
	/// <summary>
	/// What moved a grid entry.
	/// </summary>
	public enum EMoveSources {
		Gravity,
		Effect,
	}
}
