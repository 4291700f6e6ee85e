/*
 * Carries a player and bot definition; BotConfig binds it to AttachBotToPlayerCommand.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals
{
    public class AttachBotToPlayerSignal : Signal<SuperSpellPlayer, BotDefinition>
    {
    }
}
