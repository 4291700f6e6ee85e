/*
 * Carries a sequence of ObscuredLong values; the config binds it to SetLocalPlayerDeckCommand.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;
using System.Collections.Generic;


namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals
{
    public class SetLocalPlayerDeckSignal : Signal<IEnumerable<ObscuredLong>>
    {
    }
}
