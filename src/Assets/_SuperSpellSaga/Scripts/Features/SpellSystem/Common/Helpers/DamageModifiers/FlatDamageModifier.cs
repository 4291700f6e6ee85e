/*
 * Damage modifier that subtracts a fixed amount and clamps the result at zero: 10 with 15 gives 0,
 * not -5.
 */
using GameUtilities.ModifierAPI.api;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.DamageModifiers
{
	public class FlatDamageModifier : IModifier<ObscuredInt>
	{
		private readonly ObscuredInt amount;

		public FlatDamageModifier( ObscuredInt amount )
		{
			this.amount = amount;
		}

		public ObscuredInt Modify( ObscuredInt value )
		{
			return Mathf.Max( 0, value - amount );
		}
	}
}
