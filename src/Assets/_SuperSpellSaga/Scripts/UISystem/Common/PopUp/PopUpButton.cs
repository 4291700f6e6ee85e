/*
 * A single popup button: SetLocaKey sets its localized label, and each click on the serialized
 * Button is forwarded to whatever ClickCallback the owner assigned.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Common.PopUp
{
    public class PopUpButton : MonoBehaviour
    {
        [SerializeField] private LocalizedTextComponent labelTxt;
        [SerializeField] private Button button;

        public Action ClickCallback { get; set; }

        private void Awake()
        {
            // The listener is added once, in Awake. Reassigning ClickCallback when the button is
            // reused therefore swaps the target without stacking listeners.
            button.onClick.AddListener(OnClicked);
        }

        private void OnDestroy()
        {
            // Clearing the callback releases the owner's closure when the button is destroyed.
            ClickCallback = null;
        }

        public void SetLocaKey(string key)
        {
            labelTxt.SetKey(key);
        }

        private void OnClicked()
        {
            ClickCallback.TryInvoke();
        }
    }
}
