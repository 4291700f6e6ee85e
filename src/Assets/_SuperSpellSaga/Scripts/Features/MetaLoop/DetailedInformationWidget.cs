/*
 * Fills a widget with a header, a message and an optional sprite, and hides the icon's container
 * when no sprite is given.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class DetailedInformationWidget : AWidget
    {
        [SerializeField]
        private TextMeshProUGUI headerTxt;
        [SerializeField]
        private TextMeshProUGUI messageTxt;
        [SerializeField]
        private Image icon;
        [SerializeField]
        private GameObject iconContainer;

        public void SetData(string header, string message, Sprite icon = null)
        {
            headerTxt.SetText(header);
            messageTxt.SetText(message);
            this.icon.sprite = icon;
            // A null icon clears the sprite and hides the container, so a reused widget does not
            // keep showing an earlier icon.
            iconContainer.SetActive(icon != null);
        }
    }
}
