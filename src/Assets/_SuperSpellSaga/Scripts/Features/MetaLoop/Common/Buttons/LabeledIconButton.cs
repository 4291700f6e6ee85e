/*
 * Base button with both an icon Image and a localized label. Unlike LabelButton, it sets the label
 * from a localization key plus optional format parameters passed to SetKey.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons
{
    public class LabeledIconButton : BaseButton
    {
        [SerializeField] private LocalizedTextComponent label;
        [SerializeField] private Image iconContainer;

        public void SetIcon(Sprite icon)
        {
            this.iconContainer.sprite = icon;
        }

        public void SetLabel(string locaKey, params object[] parameters)
        {
            this.label.SetKey(locaKey, parameters);
        }
    }
}
