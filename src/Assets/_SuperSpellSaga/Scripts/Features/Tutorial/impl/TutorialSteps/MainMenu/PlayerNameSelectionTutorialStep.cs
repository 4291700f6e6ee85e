/*
 * Scene component that acts as the tutorial step for choosing a player name. Execute shows the
 * animation node and waits until FinishStep is called, which dispatches the entered name through
 * SetPlayerNameSignal. Meanwhile the disabled-button overlay is shown while the input field is
 * empty and hidden otherwise.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps.MainMenu
{
    public class PlayerNameSelectionTutorialStep : MonoBehaviour, ITutorialStep
    {
        [SerializeField]
        private GameObject animationNode;

        [SerializeField]
        private InputField playerNameInputField;

        [SerializeField]
        private GameObject buttonDisabledState;

        private bool running;

        /// <summary>
        /// Hides the animation until Execute runs and hooks the field's change event. The overlay
        /// is only updated on later edits, so its state before the first edit comes from the scene.
        /// </summary>
        private void Awake()
        {
            animationNode.SetActive(false);

            playerNameInputField.onValueChanged.AddListener(OnInputChanged);
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            running = true;

            animationNode.SetActive(true);
            while (running)
            {
                yield return null;
            }
            animationNode.SetActive(false);
        }

        /// <summary>
        /// Ends Execute's wait on its next frame and sends the field's current text. Nothing here
        /// checks whether that text is empty.
        /// </summary>
        public void FinishStep()
        {
            running = false;
            GlobalContext.GetSignal<SetPlayerNameSignal>().Dispatch(playerNameInputField.text);
        }

        private void OnInputChanged(string input)
        {
            buttonDisabledState.SetActive(input.Length == 0);
        }
    }
}
