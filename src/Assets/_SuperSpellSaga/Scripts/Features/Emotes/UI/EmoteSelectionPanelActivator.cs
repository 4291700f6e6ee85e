/*
 * Hides its tooltip panel at Start and then offers two actions. One dispatches
 * SetEmoteSelectionPanelVisibilitySignal with true to open the emote picker. The other runs
 * CharacterPanelScript.RunTooltip on the tooltip panel as a coroutine, passing 0.5f.
 */
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.UI
{
    public class EmoteSelectionPanelActivator : MonoBehaviour
    {
        public RectTransform ToolTipPanel;

        public void Start()
        {
            ToolTipPanel.gameObject.SetActive(false);
        }

        public void UserActionShowEmojis()
        {
            GlobalContext.GetSignal<SetEmoteSelectionPanelVisibilitySignal>().Dispatch(true);
        }

        public void UserActionTooltip()
        {
            StartCoroutine(CharacterPanelScript.RunTooltip(ToolTipPanel, 0.5f));
        }
    }
}
