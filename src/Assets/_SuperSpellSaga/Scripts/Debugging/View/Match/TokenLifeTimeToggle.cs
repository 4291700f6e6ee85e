/*
 * Button that flips the token model's UpdateTokens flag by dispatching SetTokenUpdateEnabledSignal
 * with the inverse of the current value, then shows onState or offState to match.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Signals;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match
{
    public class TokenLifeTimeToggle : MonoBehaviour
    {
        [SerializeField]
        private Button button;

        [SerializeField]
        private GameObject onState;

        [SerializeField]
        private GameObject offState;

        private void Awake()
        {
            button.onClick.AddListener(OnClick);
            UpdateUI();
        }

        private void OnClick()
        {
            ObscuredBool current = GlobalContext.GetModel<ITokenModel>().UpdateTokens;
            GlobalContext.GetSignal<SetTokenUpdateEnabledSignal>().Dispatch(this, !current);

            // The UI re-reads the model instead of using the dispatched value, so the visuals show
            // whatever state the signal's handling left.
            UpdateUI();
        }

        private void UpdateUI()
        {
            bool activateTokens = GlobalContext.GetModel<ITokenModel>().UpdateTokens;
            onState.SetActive(activateTokens);
            offState.SetActive(!activateTokens);
        }
    }
}
