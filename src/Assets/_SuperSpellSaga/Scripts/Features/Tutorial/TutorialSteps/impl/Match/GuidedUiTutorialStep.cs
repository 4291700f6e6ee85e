/*
 * Shows a guided tutorial panel and blocks until the user clicks it. It instantiates the panel
 * prefab on the controller's canvas and fills in its text, an optional context panel whose
 * clickable areas become the click mask, and an optional image. It then waits out a delay and for
 * all input to be released before unlocking the panel and allowing input. Completion needs a click
 * and, when given, a passing userActionValid check. After that, onClose runs, the panel is
 * destroyed and the step waits for input to be released once more.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.Match
{
    public class GuidedUiTutorialStep : MonoBehaviour, ITutorialStep
    {
        private readonly TutorialUIPanelScript uiPanelPrefab;
        private readonly string headline;
        private readonly string text;
        private readonly TutorialUiContextPanelScript contextPanel;
        private readonly RectTransform textImage;
        private readonly Func<bool> userActionValid;
        private readonly Action onOpen;
        private readonly Action onClose;
        /// <summary>
        /// Seconds the panel ignores input after it opens. It is 0.75 unless SetInputDelay changes
        /// it before Execute runs.
        /// </summary>
        private float inputDelay = 0.75f;

        public GuidedUiTutorialStep(TutorialUIPanelScript uiPanelPrefab, string headline, string text, TutorialUiContextPanelScript contextPanel, RectTransform textImage = null, Func<bool> userActionValid = null, Action onOpen = null, Action onClose = null)
        {
            this.uiPanelPrefab = uiPanelPrefab;
            this.headline = headline;
            this.text = text;
            this.contextPanel = contextPanel;
            this.textImage = textImage;
            this.userActionValid = userActionValid;
            this.onOpen = onOpen;
            this.onClose = onClose;
        }

        /// <summary>
        /// Returns this so the delay can be chained directly onto construction.
        /// </summary>
        public GuidedUiTutorialStep SetInputDelay(float delay)
        {
            inputDelay = delay;
            return this;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            var go = Instantiate(uiPanelPrefab);
            controller.AttachToCanvas(go.gameObject);
            go.SetText(headline, text);
            // Without a context panel the mask gets no clickable areas.
            if (contextPanel != null)
            {
                var instance = go.SetContextPanel(contextPanel);
                go.SetClickableAreas(instance.ClickableAreas);
            }
            else
            {
                go.SetClickableAreas(null);
            }

            if (textImage != null)
            {
                Instantiate(textImage, go.ImagePanel, false);
            }

            if (onOpen != null)
            {
                onOpen.Invoke();
            }

            yield return WaitForUserInput(go);

            if (onClose != null)
            {
                onClose.Invoke();
            }

            yield return null;

            // prevent user interactions of target controls during this frame.
            Destroy(go.gameObject, 0.01f);
            yield return RunWaitForInputRelease();
        }

        /// <summary>
        /// Polls each frame while any key or mouse button is held or any touch is down. A press
        /// that started before this point therefore cannot count as the acknowledging click.
        /// </summary>
        private IEnumerator RunWaitForInputRelease()
        {
            while (Input.anyKey || (Input.touchCount > 0))
            {
                yield return null;
            }
        }

        private IEnumerator WaitForUserInput(TutorialUIPanelScript go)
        {
            yield return new WaitForSeconds(inputDelay);
            yield return RunWaitForInputRelease();

            go.Unlock();

            // Input is enabled only after the delay and the release wait, so the click has to come
            // from a new press.
            GlobalContext.GetSignal<SetInputAllowedSignal>().Dispatch(true);
            bool wasClickDetected = false;
            // The lambda captures the flag, and the panel's UserActionClick sets it. Once set it
            // stays set, so a click made before userActionValid returns true still counts on the
            // first later frame where it does.
            go.OnClick.AddListener(() =>
            {
                wasClickDetected = true;
            });
            while (!wasClickDetected || ((userActionValid != null) && !userActionValid()))
            {
                yield return null;
            }

            // This clears every listener added to OnClick, not only the one added above.
            go.OnClick.RemoveAllListeners();
        }
    }
}
