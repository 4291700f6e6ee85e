/*
 * Tags describing an effect. Values are spelled out from 1, so 0 is not a member and each tag
 * keeps its number even if members are reordered.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
	public enum EEffectMetaInformation
	{
		Breakable		= 1,

		Attack			= 2,
		Block			= 3,
		Blockable		= 4,
		
		Utility			= 5,

		Buff			= 6,
		Debuff			= 7,

		Mana			= 8,

		SelfHarming		= 9,

		CounterFire		= 10,
		CounterNature	= 11,
		CounterEarth	= 12,
		CounterWater	= 13,

		Aggro			= 14
	}
}
