/*
 * Signal carrying the TokenEntryAttachment to unregister from the live tokens.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals
{
    public class UnregisterTokenSignal : Signal<TokenEntryAttachment>
    {
    }
}
