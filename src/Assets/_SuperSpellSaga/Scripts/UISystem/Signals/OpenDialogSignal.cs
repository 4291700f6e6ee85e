/*
 * Signal carrying an OpenDialogVO that names a dialog Type to open, optionally with a context.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Signals
{
    public class OpenDialogSignal : Signal<OpenDialogVO>
    {
        public void Dispatch<T>() where T : ADialog
        {
            Dispatch(new OpenDialogVO(typeof(T)));
        }

        /// <summary>
        /// Same as the parameterless overload, but sets Context on the VO before dispatching it.
        /// </summary>
        public void Dispatch<T>(IDialogContext context) where T : ADialog
        {
            Dispatch(new OpenDialogVO(typeof(T))
            {
                Context = context
            });
        }
    }
}
