namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// ILocalizedText that shows its key wrapped in pipes. For example, "title" becomes "|title|"
	/// and a null key becomes "||". The wrapping happens when the key is set, so Localize just
	/// returns it.
	/// </summary>
	public class LocalizedInvalidKey : ILocalizedText
	{
		#region Variables

		private string key;
		
		#endregion
		
		#region Constructors

		public LocalizedInvalidKey(string key)
		{
			SetKey(key);
		}

		#endregion

		#region Interface

		public void SetKey(string key)
		{
			this.key = FormatKey(key);
		}
		
		#endregion
		
		#region ILocalizedText

		public string Localize()
		{
			return key;
		}
		
		#endregion

		#region Helper

		private string FormatKey(string key)
		{
			return "|" + key + "|";
		}
		
		#endregion
	}
}
