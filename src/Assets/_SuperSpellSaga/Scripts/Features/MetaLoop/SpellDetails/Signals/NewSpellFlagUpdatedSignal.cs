/*
 * Signal carrying a spell and its new-flag value. UpdateNewSpellFlagCommand dispatches it after
 * storing the flag.
 */
using UnityUtilities.Communication.Signals.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Signals
{
    public class NewSpellFlagUpdatedSignal : Signal<SpellVO, bool>
    {
    }
}
