/*
 * Signal carrying the TokenEntryAttachment whose timer should be reset.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals
{
    public class ResetTokenTimerSignal : Signal<TokenEntryAttachment>
    {
    }
}
