using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.api;
using CodeStage.AntiCheat.ObscuredTypes;
using Galbezo.Scripts.Logger;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl
{
    /// <summary>
    /// Runs registered steps one after another in a coroutine and signals when each step and the
    /// whole tutorial finish.
    /// </summary>
    public class TutorialController : MonoBehaviour, ITutorialController
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(TutorialController));

        [SerializeField] private Canvas canvas;

        private Coroutine tutorialCoroutine;
        private Queue<ITutorialStep> openTutorialSteps;
        private ITutorialStep currentTutorialStep;
        
        


        private readonly Signal tutorialFinishedSignal = new Signal();
        private readonly Signal tutorialStepFinishedSignal = new Signal();

        public ISignal TutorialFinishedSignal => tutorialFinishedSignal;
        public ISignal TutorialStepFinishedSignal => tutorialStepFinishedSignal;

        /// <summary>
        /// Stays true after the tutorial ends, while IsRunning turns false again.
        /// </summary>
        public ObscuredBool IsStarted { get; private set; }
        /// <summary>
        /// Running is shown by a live coroutine handle, which FinishTutorial clears.
        /// </summary>
        public ObscuredBool IsRunning => tutorialCoroutine != null;
        public ObscuredInt RemainingTutorialSteps => openTutorialSteps.Count;

        private void Awake()
        {
            IsStarted = false;
            
            openTutorialSteps = new Queue<ITutorialStep>();
        }

        /// <summary>
        /// Should only called before the tutorial execution to setup all tutorial steps.
        /// Should not be called while tutorial is running. The tutorial is in progress is no free function.
        /// </summary>
        /// <param name="tutorialStep">Step that should executed at the tutorial run.</param>
        public void RegisterStep(ITutorialStep tutorialStep)
        {
            openTutorialSteps.Enqueue(tutorialStep);
        }

        /// <summary>
        /// Should alway be called before tutorial is started!
        /// Should not be called while tutorial is running. The tutorial is in progress is no free function.
        /// </summary>
        /// <param name="tutorialSteps">Steps that should executed as new tutorial sequence.</param>
        public void RegisterSteps(IEnumerable<ITutorialStep> tutorialSteps)
        {
            // Registering during a run drops the pending steps and raises the finished signal, so
            // listeners see the old run end before the new steps are queued.
            if (IsRunning)
            {
                openTutorialSteps.Clear();
                StopCoroutine(tutorialCoroutine);
                FinishTutorial();
            }

            foreach (var step in tutorialSteps)
            {
                RegisterStep(step);
            }
        }

        /// <summary>
        /// Starts tutorial and execute registered steps...
        /// </summary>
        public void StartTutorial()
        {
            // A second call during a run is ignored, so the queue is never run by two coroutines.
            if (!IsRunning)
            {
                IsStarted = true;
                
                PrepareTutorialStart();
                
                tutorialCoroutine = StartCoroutine(ExecuteTutorial());
            }
        }

        protected virtual void PrepareTutorialStart()
        {
            
        }

        protected virtual void FinishTutorialStep()
        {
            tutorialStepFinishedSignal.Dispatch();
        }

        protected virtual void FinishTutorial()
        {
            // The handle is cleared before dispatching, so listeners already see IsRunning as
            // false and can start a new tutorial.
            tutorialCoroutine = null;
            
            tutorialFinishedSignal.Dispatch();
        }

        private IEnumerator ExecuteTutorial()
        {
            LOGGER.LogInfo($"[Tutorial Controller] Tutorial with {openTutorialSteps.Count} steps started");
            
            // Steps are dequeued as they start, so RemainingTutorialSteps counts only steps not
            // yet started. An empty queue finishes at once.
            while (openTutorialSteps.Count > 0)
            {
                currentTutorialStep = openTutorialSteps.Dequeue();
                LOGGER.LogInfo($"[Tutorial controller] Starting next tutorial step '{currentTutorialStep}'");

                // Waits for the step's own coroutine to end before going on to the next step.
                yield return StartCoroutine(currentTutorialStep.Execute(this));
                
                FinishTutorialStep();
            }
            
            FinishTutorial();
            
            LOGGER.LogInfo("[Tutorial Controller] Tutorial finished");
        }

        public void AttachToCanvas(GameObject gameObject)
        {
            if (canvas != null)
            {
                // Passing false keeps local layout values, so the object is placed relative to the
                // canvas.
                gameObject.transform.SetParent(canvas.transform, false);
            }
        }
    }
}
