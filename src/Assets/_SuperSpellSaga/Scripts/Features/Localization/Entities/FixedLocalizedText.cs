namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// ILocalizedText that returns its stored string as-is, whatever the language; SetText replaces
	/// it.
	/// </summary>
	public class FixedLocalizedText : ILocalizedText
	{
		#region Variables
		
		private string text;
		
		#endregion
		
		#region Constructors

		public FixedLocalizedText(string text)
		{
			this.text = text;
		}

		#endregion
		
		#region Interface

		public void SetText(string text)
		{
			this.text = text;
		}

		#endregion

		#region ILocalizedText
		
		public string Localize()
		{
			return text;
		}

		#endregion
	}
}
