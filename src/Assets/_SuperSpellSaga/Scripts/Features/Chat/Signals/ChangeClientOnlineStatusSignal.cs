/*
 * Signal carrying a new local chat status and its message; ChatService applies it to ChatModel.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Chat.Signals
{
    public class ChangeClientOnlineStatusSignal : Signal<ChatModel.PlayerStatus, string>
    {
    }
}
