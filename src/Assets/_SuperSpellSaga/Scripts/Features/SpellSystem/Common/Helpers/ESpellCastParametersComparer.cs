/*
 * Sorts and compares ESpellCastParameters values by their underlying enum value. A single shared
 * instance is built in the static constructor, and the private constructor blocks any other
 * instance.
 */
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers
{
	public class ESpellCastParametersComparer : IComparer<ESpellCastParameters>, IEqualityComparer<ESpellCastParameters>
	{
		public static readonly ESpellCastParametersComparer Instance;

		static ESpellCastParametersComparer()
		{
			Instance = new ESpellCastParametersComparer();
		}

		private ESpellCastParametersComparer()
		{
			
		}
		
		/// <summary>
		/// Returns the enum's own CompareTo result, so ordering follows the declared numeric
		/// values.
		/// </summary>
		public int Compare( ESpellCastParameters x, ESpellCastParameters y )
		{
			return x.CompareTo( y );
		}

		public bool Equals( ESpellCastParameters x, ESpellCastParameters y )
		{
			return x == y;
		}

		public int GetHashCode( ESpellCastParameters obj )
		{
			return obj.GetHashCode();
		}
	}
}
