namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Helpers {
	/// <summary>
	/// Whether a match runs on this device alone or over the network.
	/// </summary>
	public enum EConnectionModes {
		Offline,
		Online,
	}
}
