/*
 * A signal type with no payload; it adds no members to the base Signal.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class PlayerNameUpdatedSignal : Signal
    {
    }
}
