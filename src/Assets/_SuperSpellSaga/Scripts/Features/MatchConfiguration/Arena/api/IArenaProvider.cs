namespace Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.Arena.api
{
	/// <summary>
	/// Tells which arena asset a match loads.
	/// </summary>
	public interface IArenaProvider
	{
		string GetArenaAssetPath();
	}
}
