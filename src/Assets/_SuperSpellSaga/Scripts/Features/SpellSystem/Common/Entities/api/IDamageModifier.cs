/*
 * Declares a damage modifier. ModifyDamage returns nothing, so any change must go into the given
 * DealDamageVO.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Entities.api
{
	public interface IDamageModifier
	{
		void ModifyDamage(DealDamageVO damageVo);
	}
}
