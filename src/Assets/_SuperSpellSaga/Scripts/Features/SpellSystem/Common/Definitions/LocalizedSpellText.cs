using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;

using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	/// <summary>
	/// Serializable spell text: a localization key plus typed parameters. CreateText turns it into
	/// a LocalizedText, with every parameter already resolved to a string for a given spell level.
	/// </summary>
	[Serializable]
	public class LocalizedSpellText
	{
		#region Variables
		
		[SerializeField] private string textValue;

		[SerializeField] private SpellTextParameter[] parameters;
		
		#endregion
		
		#region Properties
		
		public string TextValue { get => textValue; set => textValue = value; }

		public SpellTextParameter[] Parameters { get => parameters; set => parameters = value; }

		#endregion
		
		#region Interface
		
		public ILocalizedText CreateText(int spellLevel, bool upgradeAvailable)
		{
			// The key is also the default value, through the LocalizedText constructor.
			LocalizedText text = new LocalizedText(textValue);
			
			if (parameters != null && parameters.Length > 0)
			{
				// Parameter strings are produced now, once, so they reflect the level and language
				// at the time of the call.
				text.SetParameters(GetParameters(spellLevel, upgradeAvailable));
			}
			else
			{
				// Parameters are explicitly reset to null when none are configured, whether the
				// array is null or empty.
				text.SetParameters(null);
			}

			return text;
		}
		
		#endregion
		
		#region Helper

		private object[] GetParameters(int spellLevel, bool upgradeAvailable)
		{
			object[] parameterValues = new object[parameters.Length];

			for (int i = 0; i < parameters.Length; i++)
			{
				// Order is kept, so parameter i fills placeholder i of the localized text.
				parameterValues[i] = parameters[i].Localize(spellLevel, upgradeAvailable);
			}
			
			return parameterValues;
		}

		#endregion
	}
}
