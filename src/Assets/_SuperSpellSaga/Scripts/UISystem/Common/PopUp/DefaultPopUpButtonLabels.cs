/*
 * Localization keys for the standard popup button labels, suitable as PopUpDialogButtonVO label
 * keys.
 */
namespace Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp
{
    public class DefaultPopUpButtonLabels
    {
        public const string Ok = "button_ok_popUp";
        public const string Cancel = "button_cancel_popUp";
        public const string Update = "button_update_popUp";
        public const string Reload = "button_reload_popUp";
    }
}
