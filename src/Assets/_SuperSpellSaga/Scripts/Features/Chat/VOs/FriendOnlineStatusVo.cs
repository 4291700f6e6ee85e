/*
 * Read-only snapshot of one friend's chat status: the new status, the status before this update
 * and an optional message. The message is null when none was received or the friend is unknown.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.VOs
{
    public class FriendOnlineStatusVo
    {
        public readonly string friendTag;
        public readonly ChatModel.PlayerStatus status;
        public readonly ChatModel.PlayerStatus oldStatus;
        public readonly string statusMessage;
        
        public FriendOnlineStatusVo(string friendTag, ChatModel.PlayerStatus status, ChatModel.PlayerStatus oldStatus, string statusMessage)
        {
            this.friendTag = friendTag;
            this.status = status;
            this.oldStatus = oldStatus;
            this.statusMessage = statusMessage;
        }
    }
}
