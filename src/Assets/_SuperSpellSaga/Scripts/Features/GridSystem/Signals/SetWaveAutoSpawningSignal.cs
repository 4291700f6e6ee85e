/*
 * Declares a signal type whose dispatch carries one ObscuredBool value to its listeners.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals
{
    public class SetWaveAutoSpawningSignal : Signal<ObscuredBool> { }
}
