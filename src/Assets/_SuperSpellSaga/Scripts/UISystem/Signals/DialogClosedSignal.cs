/*
 * Signal carrying the Type of a dialog that has closed.
 */
using System;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class DialogClosedSignal : Signal<Type>
    {
    }
}
