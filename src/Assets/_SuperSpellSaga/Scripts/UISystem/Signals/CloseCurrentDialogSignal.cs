/*
 * Parameterless signal that makes DialogController close the foreground dialog and bring back the
 * one beneath it.
 */
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class CloseCurrentDialogSignal : Signal
    {
    }
}
