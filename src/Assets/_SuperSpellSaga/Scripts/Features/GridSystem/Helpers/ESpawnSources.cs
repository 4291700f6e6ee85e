namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers {
	public enum ESpawnSources {
		Wave = 0,
		Effect = 1,
		/// <summary>
		/// Values are explicit and skip 2; keep existing numbers unchanged when adding members.
		/// </summary>
		ActiveSpell = 3,
		Cast = 4,
		/// <summary>
		/// No source; nothing spawns with it, listeners skip it.
		/// </summary>
		None = 5,
	}
}
