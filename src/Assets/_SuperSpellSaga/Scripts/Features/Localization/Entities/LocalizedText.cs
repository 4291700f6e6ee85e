using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;

using GameUtilities.Communication.Registries.impl;

using System;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Serializable ILocalizedText that resolves a key through the LocalizationService, with a
	/// default value and optional format parameters. The key and default can be set in the
	/// inspector, but parameters can only be set from code. The setters return the instance, so
	/// calls can be chained.
	/// </summary>
	[Serializable]
	public class LocalizedText : ILocalizedText
	{
		#region Variables

		[SerializeField] protected string key;
		[SerializeField] protected string defaultValue;
		protected object[] parameters;

		#endregion
		
		#region Constructors

		public LocalizedText()
		{
			// Only the key is set; defaultValue keeps its serialized or default value, so an empty
			// key then localizes to that.
			key = string.Empty;
		}
		
		public LocalizedText(string key, params object[] parameters)
		{
			this.key = key;
			this.parameters = parameters;
			// The key doubles as the default, so an unknown key shows the key itself when the
			// service falls back to the default.
			this.defaultValue = key;
		}

		#endregion
		
		#region ILocalizedText
		
		public string Localize()
		{
			// An empty key skips the service entirely and returns the default value unchanged.
			if (string.IsNullOrEmpty(key))
			{
				return defaultValue;
			}
			
			LocalizationService localizationService = GlobalContext.GetService<LocalizationService>();
            
			if (localizationService != null)
			{
				return localizationService.GetText(key, defaultValue, parameters);
			}

			// With no registered service, the raw key is shown, not the default value.
			return key;
		}
		
		#endregion

		#region Interface
		
		public LocalizedText SetKey(string key)
		{
			this.key = key;
			return this;
		}

		public LocalizedText SetParameters(params object[] parameters)
		{
			this.parameters = parameters;
			return this;
		}

		public LocalizedText SetDefaultValue(string defaultValue)
		{
			this.defaultValue = defaultValue;
			return this;
		}
		
		#endregion
	}
}
