using System;

using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	/// <summary>
	/// Serializable parameter for spell text, resolved to a string for a given spell level. Text
	/// parameters return their value as-is. Level-scaled numbers parse the value as a base power,
	/// scale it to the level, and can append the gain from the next upgrade.
	/// </summary>
	[Serializable]
	public class SpellTextParameter
	{
		#region Nested

		public enum ETypes
		{
			Text,
			LevelScaledNumber
		}

		#endregion
		
		#region Variables
		
		[SerializeField] private ETypes parameterType;
		[SerializeField] private string value;
		
		#endregion
		
		#region Properties
		
		public ETypes ParameterType => parameterType;
		public string Value => value;
		
		#endregion
		
		#region Helper
		
		public string Localize(int spellLevel, bool upgradeAvailable)
		{
			switch (parameterType)
			{
				case ETypes.LevelScaledNumber:
					return LocalizeLevelScaledNumber(spellLevel, upgradeAvailable);
			}

			// Text and any other type not handled above return the raw value.
			return value;
		}

		private string LocalizeLevelScaledNumber(int spellLevel, bool upgradeAvailable)
		{
			// The value must be a plain integer; anything else goes to the error path below.
			if (int.TryParse(value, out int basePower))
			{
				// This power is formatted through LocalizedNumber, so it gets the current
				// language's group separators.
				int power = SpellDefinition.GetCalculatedPower(spellLevel, basePower);
				ILocalizedText text = new LocalizedNumber(power);
				
				if(upgradeAvailable)
				{
					int levelUpPower = SpellDefinition.GetCalculatedPower(spellLevel + 1, basePower);
					// For example, if GetCalculatedPower gives 120 at the current level and 135 at
					// the next, 15 is passed to the upgrade label.
					int powerIncrement = levelUpPower - power;
					LocalizedText levelUpText = new LocalizedText("label_spellUpgradeValue", powerIncrement);
					
					// The number and the upgrade label are joined with a single space.
					text = new LocalizedTextConcat(text, levelUpText) { Delimiter = " " };
				}

				return text.Localize();
			}

			Debug.LogException(new ArgumentException($"Value '{value}' can not be parsed to an integer!"));
			// After the parse failure is logged, this placeholder string stands in for the number.
			return "NaN";
		}

		#endregion
	}
}
