/*
 * Opens and closes the emote picker in response to global signals. The visibility signal switches
 * the VisbilityAnimator and the close backdrop together, so the backdrop is active while the
 * picker is open. ShowMatchEmoteSignal closes both. SetEmotes fills the fixed set of entry
 * renderers.
 */
using System.Collections.Generic;
using _SuperSpellSaga.Scripts.Emotes;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.UI
{
    public class EmoteSelectionPanel : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private VisbilityAnimator animator;
        [SerializeField]
        private EmoteSelectionClosePanel closePanel;
        [SerializeField]
        private EmoteEntryRenderer[] entries;

        #endregion Fields

        #region Methods

        private void Awake()
        {
            // Start with the backdrop off so it cannot catch clicks before the picker is first
            // shown.
            closePanel.gameObject.SetActive(false);
            GlobalContext.GetSignal<SetEmoteSelectionPanelVisibilitySignal>().AddListener(OnSetVisibility);
            GlobalContext.GetSignal<ShowMatchEmoteSignal>().AddListener(OnShowEmote);
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<SetEmoteSelectionPanelVisibilitySignal>().RemoveListener(OnSetVisibility);
            GlobalContext.GetSignal<ShowMatchEmoteSignal>().RemoveListener(OnShowEmote);
        }

        public void SetEmotes(List<EmoteDefinition> emotes)
        {
            // Fills only min(entries.Length, emotes.Count) slots. With 6 renderers and 4 emotes,
            // slots 0–3 get data and slots 4–5 keep what they showed before. Emotes beyond the
            // renderer count are ignored.
            for (int i = Mathf.Min(entries.Length, emotes.Count), b = 0; b < i; b++)
            {
                entries[b].SetData(emotes[b]);
            }
        }

        private void OnSetVisibility(bool isVisible)
        {
            if (isVisible)
            {
                closePanel.gameObject.SetActive(true);
                animator.Show();
            }
            else
            {
                closePanel.gameObject.SetActive(false);
                animator.Hide();
            }
        }

        private void OnShowEmote(MatchEmoteVO matchEmoteVo)
        {
            // Any shown emote closes the picker, whichever player it belongs to.
            closePanel.gameObject.SetActive(false);
            animator.Hide();
        }

        #endregion Methods
    }
}
