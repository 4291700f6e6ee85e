/*
 * Signal with the same spell-and-flag payload as NewSpellFlagUpdatedSignal, declared as a separate
 * type.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellDetails.Signals
{
    public class SetNewSpellFlagSignal : Signal<SpellVO, bool>
    {
    }
}
