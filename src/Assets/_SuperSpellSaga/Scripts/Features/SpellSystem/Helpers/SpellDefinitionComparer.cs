/*
 * Orders spells by category level, then by base power. Two spells with the same Id always compare
 * equal.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Helpers
{
	public class SpellDefinitionComparer : IComparer<SpellDefinition>
	{
		public static readonly SpellDefinitionComparer Instance = new SpellDefinitionComparer();

		public SpellDefinitionComparer() { }
		
		public int Compare( SpellDefinition x, SpellDefinition y )
		{
			if ( x.Id == y.Id )
				return 0;
			
			// Distinct spells whose level and power both match also return 0; for example, two
			// different level-2 spells with power 50 sort as equal.
			int comp = ((int) x.Category.Level).CompareTo( (int) y.Category.Level );
			if ( comp == 0 )
				comp = ((int) x.BasePower).CompareTo( (int) y.BasePower );

			return comp;
		}
	}
}
