/*
 * Decides the win-count reward state from elapsed time and wins: the cooldown takes priority over
 * the win count.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward
{
    public static class WinCountRewardHelper
    {
        public const int RequiredWinCount    = 5;
        /// <summary>
        /// 1 × 24 × 60 × 60 = 86400, one day when counted in seconds.
        /// </summary>
        public const int CooldownDuration = 1 * 24 * 60 * 60;

        public static EWinCountRewardStates GetState(int timePassed, int winCount)
        {
            // 3600 passed with 7 wins gives Cooldown; 90000 passed gives Collectable with 5 wins
            // and Charging with 4.
            var state = timePassed < CooldownDuration
                ? EWinCountRewardStates.Cooldown
                : (winCount >= RequiredWinCount
                    ? EWinCountRewardStates.Collectable
                    : EWinCountRewardStates.Charging);

            return state;
        }
    }
}
