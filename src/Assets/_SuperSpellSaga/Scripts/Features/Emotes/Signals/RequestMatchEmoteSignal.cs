/*
 * Signal carrying an emote ID; EmoteEntryRenderer dispatches it when an emote entry is clicked.
 */
using _SuperSpellSaga.Scripts.Emotes;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals
{
    public class RequestMatchEmoteSignal : Signal<ObscuredLong>
    {
    }
}
