/*
 * Describes one popup button: the localization key for its label, plus an optional click action
 * that is null when omitted.
 */
using System;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp
{
    public class PopUpDialogButtonVO
    {
        public string ButtonLabelKey;
        public Action ButtonCallback;

        public PopUpDialogButtonVO(string buttonLabelKey, Action buttonCallback = null)
        {
            ButtonLabelKey = buttonLabelKey;
            ButtonCallback = buttonCallback;
        }
    }
}
