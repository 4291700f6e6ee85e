/*
 * Signal carrying a ToastVO that describes a toast to show.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class ShowToastSignal : Signal<ToastVO>
    {
    }
}
