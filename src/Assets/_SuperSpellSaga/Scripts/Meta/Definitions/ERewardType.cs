/*
 * Reward kinds; SOFT_CURRENCY is 0, so an unset type reads as soft currency.
 */
namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
	public enum ERewardType
	{
		SOFT_CURRENCY,
		HARD_CURRENCY,
		HERO_RUNES,
        SPELL_POINTS,
		STAGE_POINTS,
        MAP_REWARD
	}
}
