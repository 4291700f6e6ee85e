/*
 * Holds what a popup dialog shows: localization keys for the header and message, plus the button
 * descriptions, whose list starts empty for callers to fill.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts
{
    public class PopUpDialogContext : IDialogContext
    {
        public string HeaderLocaKey;
        public string MessageLocaKey;

        public PopUpDialogContext()
        {
            Buttons = new List<PopUpDialogButtonVO>();
        }

        public List<PopUpDialogButtonVO> Buttons { get; private set; }
    }
}
