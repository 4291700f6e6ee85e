using System.Collections.Generic;
using System.Text;

namespace Assets._SuperSpellSaga.Scripts.Features.Localization.Entities
{
	/// <summary>
	/// Joins several ILocalizedText parts into one string, with a delimiter between neighbours and
	/// none at the ends. Each part is localized again on every call.
	/// </summary>
	public class LocalizedTextConcat : ILocalizedText
	{
		private readonly List<ILocalizedText> parts;

		public string Delimiter = string.Empty;

		public LocalizedTextConcat(params ILocalizedText[] parts)
		{
			this.parts = new List<ILocalizedText>(parts);
		}

		public void Add(ILocalizedText text)
		{
			parts.Add(text);
		}

		public void Clear()
		{
			parts.Clear();
		}

		public string Localize()
		{
			if (parts.Count == 0)
			{
				return string.Empty;
			}
			
			StringBuilder builder = new StringBuilder();
			// A null delimiter is treated as empty.
			string delimiter = Delimiter ?? string.Empty;
			
			// Every part except the last gets a delimiter after it. For example, parts A, B and C
			// with ", " give "A, B, C".
			for (int i = 0; i < parts.Count - 1; i++)
			{
				ILocalizedText part = parts[i];
				builder.Append(part.Localize());
				builder.Append(delimiter);
			}
			
			builder.Append(parts[parts.Count - 1].Localize());

			return builder.ToString();
		}
	}
}
