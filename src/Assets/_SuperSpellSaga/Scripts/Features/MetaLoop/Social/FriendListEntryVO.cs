/*
 * Row data for the friend list: the friend and whether its row is selected.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    public class FriendListEntryVO
    {
        public Friend Friend { get; set; }

        public bool IsSelected { get; set; }
    }
}
