namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    /// <summary>
    /// Game rules the menus compute for themselves.
    /// </summary>
    public static class SuperSpellTypes
    {
        /// <summary>
        /// Share of a quest's time that one support hero saves, growing with the hero's level:
        /// 0.05 at level 1, 0.1 at level 2.
        /// </summary>
        public const float SUPPORT_SLOT_BONUS_PER_LEVEL = 0.05f;

        public static float GetSupportSlotBonus(int heroLevel)
        {
            return heroLevel * SUPPORT_SLOT_BONUS_PER_LEVEL;
        }
    }
}
