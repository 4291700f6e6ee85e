using UnityEngine;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.UISystem.View.impl
{
    /// <summary>
    /// Shows a dialog opening and closing. Open and Close start it; the subclass calls FinishOpen
    /// once the dialog is fully open, which raises OnOpened.
    /// </summary>
    public abstract class DialogRenderer : MonoBehaviour
    {
        public UnityEvent OnOpened = new UnityEvent();

        public abstract void Open();

        public abstract void Close();

        protected void FinishOpen()
        {
            OnOpened.Invoke();
        }

        /// <summary>
        /// The dialog is fully closed; nothing listens for this.
        /// </summary>
        protected void FinishClose()
        {
        }
    }
}
