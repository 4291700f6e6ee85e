/*
 * Damage modifier that scales the DealDamageVO damage in place by a factor. The product is rounded
 * to an int and clamped at zero, so 10 with 0.33 gives 3.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Helpers.DamageModifiers
{
	public class PercentualDamageModifier : IDamageModifier
	{
		private readonly ObscuredFloat modifier;

		public PercentualDamageModifier( ObscuredFloat modifier )
		{
			this.modifier = modifier;
		}
		
		public void ModifyDamage( DealDamageVO damageVo )
		{
			damageVo.Damage = Mathf.Max( 0, Mathf.RoundToInt( damageVo.Damage * modifier ) );
		}
	}
}
