/*
 * Signal carrying the TokenEntryAttachment to register as a live token.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals
{
    public class RegisterTokenSignal : Signal<TokenEntryAttachment>
    {
    }
}
