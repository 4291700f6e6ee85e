/*
 * Signal carrying the Type of a dialog that has opened.
 */
using System;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class DialogOpenedSignal : Signal<Type>
    {
    }
}
