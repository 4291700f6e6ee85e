using System;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Shows a duration with TimeSpan's default text form; for example, 1 day, 2 hours, 3 minutes
	/// and 4 seconds gives "1.02:03:04". The text does not depend on language.
	/// </summary>
	public class LocalizedTimer : ILocalizedText
	{
		#region Variables

		private TimeSpan duration;

		#endregion
		
		#region Constructors

		public LocalizedTimer(TimeSpan duration)
		{
			this.duration = duration;
		}
		
		#endregion

		#region Interface

		public LocalizedTimer SetDuration(TimeSpan duration)
		{
			this.duration = duration;
			return this;
		}

		#endregion

		#region ILocalizedText
		
		public string Localize()
		{
			return duration.ToString();
		}
		
		#endregion
	}
}
