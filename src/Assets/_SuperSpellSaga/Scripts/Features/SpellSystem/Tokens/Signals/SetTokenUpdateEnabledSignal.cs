/*
 * Signal carrying an object and an ObscuredBool; the object matches the element type of
 * TokenModel's UpdateDisabledAnchors.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals
{
    public class SetTokenUpdateEnabledSignal : Signal<object, ObscuredBool>
    {
    }
}
