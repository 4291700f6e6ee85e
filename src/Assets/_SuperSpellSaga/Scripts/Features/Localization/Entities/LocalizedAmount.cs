using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;

using JetBrains.Annotations;

using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Localizes an amount through a key, passing the amount both as the fallback text and as a
	/// parameter. The service is looked up on every call. Without a service the plain number is
	/// returned; for example, amount 3 gives "3". That number comes from int.ToString and not from
	/// LocalizedNumber.Format, so it has no group separators.
	/// </summary>
	public class LocalizedAmount : ILocalizedText
	{
		#region Variables

		private string locaKey;
		private int amount;

		#endregion
		
		#region Constructors
		
		public LocalizedAmount(string locaKey, int amount)
		{
			this.locaKey = locaKey;
			this.amount = amount;
		}

		#endregion
		
		#region Interface

		public void SetLocaKey(string locaKey)
		{
			this.locaKey = locaKey;
		}
		
		public void SetAmount(int amount)
		{
			this.amount = amount;
		}
		
		#endregion

		#region ILocalizedText
		
		public string Localize()
		{
			LocalizationService localizationService = GlobalContext.GetService<LocalizationService>();

			if (localizationService != null)
			{
				return localizationService.GetText(locaKey, amount.ToString(), amount);
			}

			return amount.ToString();
		}
		
		#endregion
	}
}
