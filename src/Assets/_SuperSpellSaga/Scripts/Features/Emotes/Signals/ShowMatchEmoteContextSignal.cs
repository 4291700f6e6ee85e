/*
 * Signal pairing a player with an EmoteDefinition.EmoteContext value.
 */
using _SuperSpellSaga.Scripts.Emotes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals
{
    public class ShowMatchEmoteContextSignal : Signal<SuperSpellPlayer, EmoteDefinition.EmoteContext>
    {
    }
}
