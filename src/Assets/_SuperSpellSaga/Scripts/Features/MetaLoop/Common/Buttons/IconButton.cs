/*
 * Base button that also shows a sprite in an assigned Image, which SetIcon replaces.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons
{
    public class IconButton : BaseButton
    {
        [SerializeField] private Image iconContainer;

        public void SetIcon(Sprite icon)
        {
            this.iconContainer.sprite = icon;
        }
    }
}
