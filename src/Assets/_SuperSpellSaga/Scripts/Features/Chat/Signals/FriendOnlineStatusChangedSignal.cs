/*
 * Signal carrying one friend's status snapshot; ChatModel dispatches it on status updates.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.Signals
{
    public class FriendOnlineStatusChangedSignal : Signal<FriendOnlineStatusVo>
    {
    }
}
