/*
 * Signal carrying the Type of a dialog to close; the generic overload supplies typeof(T) as
 * payload.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class CloseDialogSignal : Signal<Type>
    {
        public void Dispatch<T>() where T : ADialog
        {
            Dispatch(typeof(T));
        }
    }
}
