/*
 * Shows a chest key count, either as a plain amount or as current out of maximum, and can hide its
 * visuals. Each setter builds a new localized text with its own label key and writes it to the
 * text component straight away.
 */
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
    public class ChestKeysWidget : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private GameObject visuals;

        [SerializeField]
        private LocalizedTextComponent amountTxt;

        private LocalizedText amountText;

        #endregion

        #region Methods

        /// <summary>
        /// Uses the single-amount label key, so the maximum is not shown.
        /// </summary>
        public void SetAmount(int keyAmount)
        {
            this.amountTxt.SetText(new LocalizedText("label_keyAmount_current", keyAmount));
        }

        /// <summary>
        /// Uses a separate label key taking both current and maximum values, for example 2 and 5.
        /// </summary>
        public void SetAmount(int keyAmount, int maxKeyAmount)
        {
            this.amountTxt.SetText(new LocalizedText("label_keyAmount_currentMax",
                keyAmount,
                maxKeyAmount));
        }

        public void SetVisible(bool isVisible)
        {
            // Toggles only the visuals child, so this component's own GameObject stays active
            // while it is hidden.
            this.visuals.SetActive(isVisible);
        }
        #endregion
    }
}
