/*
 * Spell power modifier using integer division, which truncates toward zero, so 7 divided by 2
 * gives 3.
 */
using GameUtilities.ModifierAPI.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellPowerModifiers
{
	public class DivideSpellPowerModifier : IModifier<ObscuredInt>
	{
		private readonly ObscuredInt divisor;

		public DivideSpellPowerModifier( ObscuredInt divisor )
		{
			this.divisor = divisor;
		}

		public ObscuredInt Modify( ObscuredInt value )
		{
			return value / divisor;
		}
	}
}
