/*
 * Acts as one clickable slot in the emote selection panel. SetData stores an emote's ID and shows
 * its icon, and a click dispatches RequestMatchEmoteSignal with that stored ID. The button
 * listener is attached in Awake and detached in OnDestroy. SetData has to run before a click can
 * report a real emote, because until then the stored ID is 0.
 */
using _SuperSpellSaga.Scripts.Emotes;
using Assets._SuperSpellSaga.Scripts.Features.Emotes.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Emotes.UI
{
    public class EmoteEntryRenderer : ARendererComponent<EmoteDefinition>
    {
        #region Fields

        [SerializeField]
        private Button button;
        [SerializeField]
        private Image emoteIcon;

        private long emoteId;

        #endregion Fields

        #region Methods

        public override void SetData(EmoteDefinition data)
        {
            this.emoteId = data.ID;
            this.emoteIcon.sprite = data.Icon;
        }

        private void Awake()
        {
            button.onClick.AddListener(OnClick);
        }

        private void OnDestroy()
        {
            button.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            GlobalContext.GetSignal<RequestMatchEmoteSignal>().Dispatch(emoteId);
        }

        #endregion Methods
    }
}
