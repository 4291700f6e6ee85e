/*
 * Shows a sequence of text substeps in an animated panel. SetSubSteps, and optionally
 * SetPreCloseStep, must be called before Execute. Execute resets to the first substep, fills the
 * UI and makes the panel visible. With more than one substep, it waits until clicks reach the last
 * one. It then runs the pre-close step if set and hides the panel. Each click fires the
 * ShowNextStep trigger; the new text and extra UI are filled by UpdateUI when the animator leaves
 * its HideStep state, as registered in Awake.
 */
using System;
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityUtilities.Animation;
using UnityUtilities.Animation.AnimationEvents.Helpers;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps
{
    public class UITutorialStep : MonoBehaviour, ITutorialStep
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(UITutorialStep));
        
        [SerializeField]
        private Animator animator;

        [SerializeField]
        private LocalizedTextComponent descriptionTxt;

        [SerializeField]
        private Transform subStepUIContainer;

        [SerializeField]
        private GameObject clickableArea;
        
        /// <summary>
        /// Polled by Execute; cleared by UserActionClick once the last substep is reached.
        /// </summary>
        private bool running;
        private int currentSubStep;
        private UITutorialStepSubstep[] subSteps;
        /// <summary>
        /// Runs inside this component's coroutine after the substeps and before the panel is
        /// hidden, so the panel stays visible while it runs.
        /// </summary>
        private ITutorialStep preCloseStep;

        private void Awake()
        {
            // Later substeps are filled by this callback rather than directly in UserActionClick,
            // so the content changes while the panel is in its hidden animation state.
            animator.AddEventListener(EAnimatorStateEventTypes.StateLeft, "HideStep", UpdateUI);
        }

        public void SetPreCloseStep(ITutorialStep step)
        {
            preCloseStep = step;
        }

        public void SetSubSteps(params UITutorialStepSubstep[] subSteps)
        {
            this.subSteps = subSteps;
        }

        public IEnumerator Execute(ITutorialController controller)
        {
            if (subSteps == null)
            {
                LOGGER.LogWarning("No substeps applied!");
            }

            running = true;
            currentSubStep = 0;

            // The first substep is filled directly, before the panel is made visible; the animator
            // callback handles only later ones.
            UpdateUI();

            animator.SetBool("IsVisible", true);

            // With a single substep there is nothing to click through, so the step goes straight
            // on to the pre-close step.
            if (subSteps.Length > 1)
            {
                while (running)
                {
                    yield return null;
                }
            }

            if (preCloseStep != null)
            {
                yield return StartCoroutine(preCloseStep.Execute(controller));
            }

            animator.SetBool("IsVisible", false);
        }

        public void UserActionClick()
        {
            currentSubStep++;

            // With three substeps, the first click sets index 1 and shows the next one; the second
            // sets index 2, the last, and ends the wait right away.
            if (currentSubStep >= subSteps.Length)
            {
                running = false;
            }
            else
            {
                animator.SetTrigger("ShowNextStep");

                // The wait ends on reaching the last substep, not on clicking past it, so the
                // final text stays on screen while the pre-close step runs.
                if (currentSubStep == subSteps.Length - 1)
                {
                    running = false;
                }
            }
        }

        private void UpdateUI()
        {
            // The range check makes the callback harmless if it fires after the index has moved
            // past the end.
            if (currentSubStep >= 0 && currentSubStep < subSteps.Length)
            {
                var subStep = subSteps[currentSubStep];

                descriptionTxt.SetText(new LocalizedText(subStep.TextKey));

                // Clears the previous substep's extra UI before this one's is added.
                subStepUIContainer.DestroyChildren();

                if (subStep.AdditionalUi != null)
                {
                    // Passing false places the clone relative to the container instead of keeping
                    // its world position.
                    Instantiate(subStep.AdditionalUi, subStepUIContainer, false);
                }

                // The click area is active for every substep but the last; with three substeps it
                // is active at indexes 0 and 1 and off at 2.
                clickableArea.SetActive(currentSubStep < subSteps.Length - 1);
                subStep.OnStartAction.TryInvoke();
            }
        }
    }

    [Serializable]
    public class UITutorialStepSubstep
    {
        [SerializeField]
        private string textKey;

        [SerializeField]
        private RectTransform additionalUI;

        public UITutorialStepSubstep(string textKey, RectTransform additionalUi = null)
        {
            this.textKey = textKey;
            additionalUI = additionalUi;
        }

        /// <summary>
        /// An auto-property, so Unity does not serialize it; it can only be set from code.
        /// </summary>
        public Action OnStartAction { get; set; }

        public string TextKey
        {
            get { return textKey; }
        }

        public RectTransform AdditionalUi
        {
            get { return additionalUI; }
        }
    }
}
