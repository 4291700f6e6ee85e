namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers {
	/// <summary>
	/// Implicit values 0 to 4 follow declaration order; reordering renumbers them.
	/// </summary>
	public enum EDestructionSources {
		Cast,
		Clear,
		Effect,
		Timeout,
		ActiveSpell,
		/// <summary>
		/// No source; listeners skip it.
		/// </summary>
		None,
	}
}
