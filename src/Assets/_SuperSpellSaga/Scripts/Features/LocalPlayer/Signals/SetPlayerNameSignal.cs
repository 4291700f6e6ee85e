/*
 * Carries a string; the config binds it to SetPlayerNameCommand.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class SetPlayerNameSignal : Signal<string>
    {
    }
}
