/*
 * Drives a tutorial overlay panel. It shows localized headline and body text, hiding the title or
 * info section whose key is null, spawns a context prefab inside its context area and hands
 * clickable rectangles to a masked click panel. A step instantiates it, sets text and areas, then
 * calls Unlock and listens on OnClick, which UserActionClick raises.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Tools;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General
{
    public class TutorialUIPanelScript : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI headlineText;

        [SerializeField]
        private TextMeshProUGUI textText;

        [SerializeField]
        private RectTransform contextInfoPanel;

        [SerializeField]
        private TutorialMaskedClickPanel clickableAreaMask;

        [SerializeField]
        private RectTransform titlePanel;

        [SerializeField]
        private RectTransform infoPanel;

        [SerializeField]
        private RectTransform imagePanel;

        /// <summary>
        /// Raised by UserActionClick. Listeners added here are how a waiting step learns the user
        /// acted, and GuidedUiTutorialStep removes them again when it is done.
        /// </summary>
        public UnityEvent OnClick = new UnityEvent();

        public RectTransform ImagePanel
        {
            get
            {
                return imagePanel;
            }
        }

        public void Unlock()
        {
            clickableAreaMask.Unlock();
        }

        /// <summary>
        /// The earlier areas are cleared first, so each call replaces the set instead of extending
        /// it. A null list leaves the mask with no areas at all.
        /// </summary>
        public void SetClickableAreas(System.Collections.Generic.List<RectTransform> clickableAreas)
        {
            clickableAreaMask.ClearArea();
            if (clickableAreas != null)
            {
                foreach (RectTransform clickableArea in clickableAreas)
                {
                    clickableAreaMask.AddArea(clickableArea);
                }
            }
        }

        /// <summary>
        /// Returns the new instance so the caller can read its clickable areas. Passing false keeps
        /// the prefab's local layout relative to the context panel instead of its world position.
        /// </summary>
        public TutorialUiContextPanelScript SetContextPanel(TutorialUiContextPanelScript uiPrefab)
        {
            return Instantiate(uiPrefab, contextInfoPanel, false);
        }

        public void SetText(string headline, string text)
        {
            // Only null hides a section. Any non-null key, whatever its content, keeps the section
            // visible and is sent through localization.
            titlePanel.gameObject.SetActive(headline != null);
            if (headline != null)
            {
                headlineText.text = GlobalContext.GetService<LocalizationService>().GetText(headline);
            }
            infoPanel.gameObject.SetActive(text != null);
            if (text != null)
            {
                textText.text = GlobalContext.GetService<LocalizationService>().GetText(text);
            }
        }

        public void UserActionClick()
        {
            OnClick.Invoke();
        }
    }
}
