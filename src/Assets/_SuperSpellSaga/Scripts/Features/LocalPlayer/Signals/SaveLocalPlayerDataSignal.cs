/*
 * A signal with no payload; the config binds it to the save-data command.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class SaveLocalPlayerDataSignal : Signal
    {
    }
}
