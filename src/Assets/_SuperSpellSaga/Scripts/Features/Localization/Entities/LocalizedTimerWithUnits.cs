using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;

using GameUtilities.Communication.Registries.impl;

using System;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Localizes a duration with a key chosen by its largest non-zero unit, passing days, hours,
	/// minutes and seconds as four parameters. Without a service, or as the service's fallback,
	/// TimeSpan's default text is used.
	/// </summary>
	public class LocalizedTimerWithUnits : ILocalizedText
	{
		#region Variables

		private TimeSpan duration;

		#endregion
		
		#region Constructors

		public LocalizedTimerWithUnits(TimeSpan duration)
		{
			this.duration = duration;
		}
		
		#endregion
		
		#region Interface

		public LocalizedTimerWithUnits SetDuration(TimeSpan duration)
		{
			this.duration = duration;
			return this;
		}
		
		#endregion

		#region ILocalizedText
		
		public string Localize()
		{
			LocalizationService localizationService = GlobalContext.GetService<LocalizationService>();

			if (localizationService != null)
			{
				string locaKey = GetLocaKey(duration);
				// All four components are always passed; for example, 2 h 5 min 9 s uses the hms
				// key with 0, 2, 5 and 9.
				return localizationService.GetText(locaKey, duration.ToString(), duration.Days, duration.Hours, duration.Minutes, duration.Seconds);
			}

			return duration.ToString();
		}
		
		#endregion

		#region Helper

		/// <summary>
		/// The checks run from days down to seconds, and the first positive one wins. Durations
		/// under one second, or negative ones whose components are all ≤ 0, get the "none" key.
		/// </summary>
		private string GetLocaKey(TimeSpan timeSpan)
		{
			if (timeSpan.Days > 0)
				return "label_dhms_localizedTimer";
			
			if (timeSpan.Hours > 0)
				return "label_hms_localizedTimer";
			
			if (timeSpan.Minutes > 0)
				return "label_ms_localizedTimer";
			
			if (timeSpan.Seconds > 0)
				return "label_s_localizedTimer";

			return "label_none_localizedTimer";
		}
		
		#endregion
	}
}
