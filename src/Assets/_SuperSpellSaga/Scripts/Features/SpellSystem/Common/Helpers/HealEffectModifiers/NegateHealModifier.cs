/*
 * Heal modifier that makes non-negative values negative: 20 gives -20, 0 stays 0, and -5 stays -5.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.HealEffectModifiers
{
	public class NegateHealModifier : AHealEffectModifier
	{
		public override ObscuredInt Modify( ObscuredInt value )
		{
			if ( value < 0 )
				return value;

			return -value;
		}
	}
}
