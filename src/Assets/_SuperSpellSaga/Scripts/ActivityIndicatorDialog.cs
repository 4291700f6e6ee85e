/*
 * Dialog type with no members of its own; everything comes from ADialog.
 */
namespace Assets._SuperSpellSaga.Scripts
{
    using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

    public class ActivityIndicatorDialog : ADialog
    {
    }
}
