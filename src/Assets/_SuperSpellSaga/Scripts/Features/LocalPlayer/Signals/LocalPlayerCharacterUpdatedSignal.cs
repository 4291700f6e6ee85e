/*
 * A signal type with no payload that declares no members of its own.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class LocalPlayerCharacterUpdatedSignal : Signal
    {
    }
}
