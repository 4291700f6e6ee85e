/*
 * Condition kinds; NONE is 0, the default, and values follow declaration order up to POPUP at 9.
 */
namespace Assets._SuperSpellSaga.Scripts.Meta.Definitions
{
	public enum EConditionType
	{
        NONE,
		QUEST,
		MATCH_REWARD,
        WIN_COUNT_REWARD,
        IDLE_REWARD,

        MATCH_REWARD_FALLBACK,
        MATCH_REWARD_AREA_BOSS,

        FRIENDBONUS_REWARD,
        SHOP,
        POPUP
	}
}
