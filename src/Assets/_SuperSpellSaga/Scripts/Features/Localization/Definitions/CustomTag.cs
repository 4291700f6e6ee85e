using System;

using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Definitions
{
	/// <summary>
	/// Serializable set of four strings: a prefix and suffix to look for, and the prefix and suffix
	/// meant to replace them. They come from the inspector or from Create.
	/// </summary>
	[Serializable]
	public class CustomTag
	{
		#region Variables
		
		[SerializeField] private string prefix;
		[SerializeField] private string suffix;
		[SerializeField] private string replacementPrefix;
		[SerializeField] private string replacementSuffix;
		
		#endregion

		#region Properties

		public string Prefix => prefix;
		public string Suffix => suffix;
		public string ReplacementPrefix => replacementPrefix;
		public string ReplacementSuffix => replacementSuffix;
		
		#endregion
		
		#region Constructors
		
		public static CustomTag Create(string prefix, string suffix, string replacementPrefix, string replacementSuffix)
		{
			return new CustomTag
			{
				prefix = prefix,
				suffix = suffix,
				replacementPrefix = replacementPrefix,
				replacementSuffix = replacementSuffix
			};
		}
		
		#endregion
	}
}
