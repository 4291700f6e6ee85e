/*
 * Record of a blocked damage event: the damage request, its damage before blocking, and whether
 * all of it was absorbed. SpellBlockedSignal carries it.
 */
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs
{
	public class DamageBlockVO
	{
		public DamageBlockVO(DealDamageVO damageVo, ObscuredInt originalDamage, ObscuredBool isBlockedCompletely)
		{
			DamageVo = damageVo;
			OriginalDamage = originalDamage;
			IsBlockedCompletely = isBlockedCompletely;
		}

		public DealDamageVO DamageVo { get; set; }

		public ObscuredInt OriginalDamage { get; set; }

		public ObscuredBool IsBlockedCompletely { get; set; }
	}
}
