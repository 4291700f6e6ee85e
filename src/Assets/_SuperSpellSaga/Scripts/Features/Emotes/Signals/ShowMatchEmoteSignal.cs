/*
 * Signal carrying a MatchEmoteVO; EmoteSelectionPanel hides itself whenever it fires.
 */
using Assets._SuperSpellSaga.Scripts.Features.Emotes.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals
{
    public class ShowMatchEmoteSignal : Signal<MatchEmoteVO>
    {
    }
}
