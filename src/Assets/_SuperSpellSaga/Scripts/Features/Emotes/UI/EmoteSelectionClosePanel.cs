/*
 * Works as a clickable backdrop for the emote picker: each click on the assigned ClickablePanel
 * dispatches SetEmoteSelectionPanelVisibilitySignal with false, asking the picker to close. The
 * handler is subscribed in Awake and unsubscribed in OnDestroy.
 */
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using GameUtilities.Communication.Registries.impl;
using _SuperSpellSaga.Scripts.Game.UI;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.UI
{
    public class EmoteSelectionClosePanel : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private ClickablePanel closePanel;

        #endregion Fields

        #region Methods

        private void Awake()
        {
            closePanel.OnClickedEvent += OnClick;
        }

        private void OnDestroy()
        {
            closePanel.OnClickedEvent -= OnClick;
        }

        private void OnClick()
        {
            GlobalContext.GetSignal<SetEmoteSelectionPanelVisibilitySignal>().Dispatch(false);
        }

        #endregion Methods
    }
}
