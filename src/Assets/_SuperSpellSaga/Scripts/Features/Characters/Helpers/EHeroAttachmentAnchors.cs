namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Helpers {
	/// <summary>
	/// The attachment points of a hero that visuals are spawned at or fly to; set in the serialized data.
	/// </summary>
	public enum EHeroAttachmentAnchors {
	}
}
