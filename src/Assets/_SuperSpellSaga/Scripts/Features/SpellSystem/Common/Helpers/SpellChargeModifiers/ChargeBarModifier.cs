/*
 * Charge bar modifier that adds a fixed amount to the value; for example, 40 with 5 gives 45.
 */
using GameUtilities.ModifierAPI.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.SpellChargeModifiers
{
	public class ChargeBarModifier : IModifier<ObscuredInt>
	{
		private readonly ObscuredInt modifier;

		public ChargeBarModifier( ObscuredInt modifier )
		{
			this.modifier = modifier;
		}
		
		public ObscuredInt Modify( ObscuredInt value )
		{
			return value + modifier;
		}
	}
}
