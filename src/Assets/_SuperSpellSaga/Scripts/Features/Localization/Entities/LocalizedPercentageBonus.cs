using System.Text;

using JetBrains.Annotations;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Formats a bonus as a plus sign, the number and a percent sign; for example, 12.5 gives
	/// "+12.5%". The float is appended using the current culture's formatting.
	/// </summary>
	public class LocalizedPercentageBonus : ILocalizedText
	{
		#region Variables
		
		public float Bonus;
		
		#endregion
		
		#region Constructors
		
		public LocalizedPercentageBonus(float bonus)
		{
			Bonus = bonus;
		}

		#endregion
		
		#region ILocalizedText
		
		public string Localize()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append('+');
			stringBuilder.Append(Bonus);
			stringBuilder.Append('%');

			return stringBuilder.ToString();
		}
		
		#endregion
	}
}
