/*
 * Builds a token's localized detail text for a given spell level. Each entry's localization key is
 * looked up and formatted with its parameters, and the resulting entries are joined with newlines.
 * A parameter is either passed through as text or parsed as an integer and scaled by the spell
 * level through SpellDefinition.GetCalculatedPower. The icon comes from the referenced token's
 * visuals.
 */
using System;
using System.Text;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	[CreateAssetMenu(fileName = "Details_", menuName = "SuperSpellSaga/Spells/Details/Token", order = 1)]
	public class TokenDetailsDefinition : ASpellDetailsDefinition
	{
		[SerializeField] private TokenDefinition token;

		[SerializeField] private Entry[] entries;

		public override string LocalizeMessage( int spellLevel )
		{
			StringBuilder builder = new StringBuilder();
			// A newline goes only between entries, so two entries give "A\nB" with no trailing
			// line break, and zero entries give an empty string.
			for ( int i = 0; i < entries.Length; i++ )
			{
				Entry entry = entries[i];
				BuildEntry( spellLevel, entry, builder );
				if ( i < entries.Length - 1 )
				{
					builder.AppendLine();
				}
			}

			return builder.ToString();
		}
		
		public override Sprite Icon => token.Visuals.Icon;

		/// <summary>
		/// The localized text is used as a string.Format pattern: parameter i fills placeholder
		/// {i}, in the order the parameters appear in the entry.
		/// </summary>
		private void BuildEntry( int spellLevel, Entry entry, StringBuilder builder )
		{
			var localizationService = GlobalContext.GetService<LocalizationService>();
			string locaValue = localizationService.GetText( entry.LocaKey, (string) null );

			object[] parameterValues = new object[ entry.Parameters.Length ];
			for ( int i = 0; i < entry.Parameters.Length; i++ )
			{
				EntryParameter parameter = entry.Parameters[i];
				parameterValues[i] = BuildParameter( spellLevel, parameter );
			}

			locaValue = string.Format( locaValue, parameterValues );
			builder.Append( locaValue );
		}
		
		private object BuildParameter( int spellLevel, EntryParameter parameter )
		{
			switch ( parameter.Type )
			{
				// A value of "10" is parsed to 10 and then scaled by GetCalculatedPower for the
				// current spell level.
				case EParameterTypes.LeveledNumeric:
					var baseValue = ParseNumericValue(parameter.Value);
					return SpellDefinition.GetCalculatedPower( spellLevel, baseValue);
				case EParameterTypes.Text:
				// Any type other than LeveledNumeric falls through to the raw string.
				default:
					return parameter.Value;
			}
		}

		/// <summary>
		/// On a parse failure the exception is only logged, and 0 is returned so the text still
		/// formats.
		/// </summary>
		private int ParseNumericValue(string value)
		{
			if ( int.TryParse( value, out var result ) )
				return result;
			
			Debug.LogException(new ArgumentException($"Token Value '{value}' can not be parsed to an integer!"));
			return 0;
		}

		[Serializable]
		class Entry
		{
			public string LocaKey;
			public EntryParameter[] Parameters;
		}

		[Serializable]
		class EntryParameter
		{
			public EParameterTypes Type;
			public string Value;
		}

		enum EParameterTypes
		{
			Text,
			LeveledNumeric
		}
	}
}
