using System;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.UISystem.VOs
{
    /// <summary>
    /// Asks the dialog controller to open the dialog of DialogType, handing it Context (may be
    /// null).
    /// </summary>
    public class OpenDialogVO
    {
        public OpenDialogVO(Type dialogType)
        {
            DialogType = dialogType;
        }

        public Type DialogType { get; private set; }

        public IDialogContext Context { get; set; }
    }
}
