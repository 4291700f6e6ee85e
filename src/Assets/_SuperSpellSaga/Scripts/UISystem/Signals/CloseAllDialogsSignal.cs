/*
 * Parameterless signal whose dispatch makes DialogController close every open dialog.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class CloseAllDialogsSignal : Signal
    {
    }
}
