using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Localizes a reward amount with a fixed key. The amount is formatted through
	/// LocalizedNumber.Format on every call, so it follows the currently loaded language.
	/// </summary>
	public class LocalizedRewardAmount : ILocalizedText
	{
		#region Variables

		private const string locaKey = "label_rewardAmount";
		private int amount;

		#endregion
		
		#region Constructors
		
		public LocalizedRewardAmount(int amount)
		{
			this.amount = amount;
		}

		#endregion
		
		#region Interface

		public void SetAmount(int amount)
		{
			this.amount = amount;
		}
		
		#endregion

		#region ILocalizedText
		
		public string Localize()
		{
			LocalizationService localizationService = GlobalContext.GetService<LocalizationService>();

			string amountText = LocalizedNumber.Format(amount);
			if (localizationService != null)
			{
				// The same formatted string serves as the fallback text and as the only parameter.
				return localizationService.GetText(locaKey, amountText, amountText);
			}

			// Without a service, the formatted number alone is returned.
			return amountText;
		}
		
		#endregion
	}
}
