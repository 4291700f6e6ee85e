/*
 * Debug toggle for bot pausing. A click dispatches PauseBotsSignal with the inverse of
 * IMatchBotModel.BotsPaused, and UpdateUI shows either the paused or the unpaused object according
 * to that flag.
 */
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.BotSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class BotPausePanel : MonoBehaviour
    {
        [SerializeField]
        Button button;

        [SerializeField]
        GameObject pausedState;

        [SerializeField]
        GameObject unpausedState;

        void Awake()
        {
            this.button.onClick.AddListener(OnClick);

            // Sets the initial visuals from the model when the object wakes.
            UpdateUI();
        }

        void OnClick()
        {
            bool state = GlobalContext.GetModel<IMatchBotModel>().BotsPaused;
            GlobalContext.GetSignal<PauseBotsSignal>().Dispatch(!state);
            // Reads the model again right after dispatch, so it shows the new state only if a
            // listener updates BotsPaused synchronously during Dispatch.
            UpdateUI();
        }

        private void UpdateUI()
        {
            bool state = GlobalContext.GetModel<IMatchBotModel>().BotsPaused;
            this.pausedState.SetActive(state);
            this.unpausedState.SetActive(!state);
        }
    }
}
