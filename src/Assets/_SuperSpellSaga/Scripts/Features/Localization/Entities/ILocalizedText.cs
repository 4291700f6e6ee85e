namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// A text that is turned into the current language when it is shown.
	/// </summary>
	public interface ILocalizedText
	{
		string Localize();
	}
}
