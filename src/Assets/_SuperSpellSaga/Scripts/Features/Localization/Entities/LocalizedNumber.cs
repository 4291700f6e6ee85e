using SmartLocalization;

using System.Globalization;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Holds a number already formatted as text. Integers use the current language's culture with
	/// group separators, and floats use a format string.
	/// </summary>
	public class LocalizedNumber : ILocalizedText
	{
		#region Variables

		private string number;

		#endregion
		
		#region Constructors
		
		public LocalizedNumber(int number)
		{
			// Formatting happens here and in SetNumber, not in Localize, so a later language
			// change does not reformat the stored text.
			this.number = Format(number);
		}

		#endregion

		#region Interface

		public void SetNumber(int newNumber)
		{
			number = Format(newNumber);
		}
		
		public void SetNumber(float newNumber, string format = "0.00")
		{
			// This overload uses the thread's current culture, not the loaded language's culture
			// used for integers.
			number = newNumber.ToString(format);
		}
		
		#endregion

		#region ILocalizedText

		public string Localize()
		{
			return number;
		}

		public static string Format(int value)
		{
			string languageCode = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
			CultureInfo language = CultureInfo.CreateSpecificCulture(languageCode);
			// "N0" adds group separators and no decimals; with "en", for example, 1234567 becomes
			// "1,234,567".
			string text = value.ToString("N0", language);
			// Cultures that group with a non-breaking space get a plain space instead.
			text = text.Replace("\u00A0", " ");
			return text;
		}

		#endregion
	}
}
