/*
 * Leaderboard row data: the friend and its displayed rank.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    public class LeaderboardListEntryVO
    {
        public Friend Friend { get; set; }
        public int Rank { get; set; }
    }
}
