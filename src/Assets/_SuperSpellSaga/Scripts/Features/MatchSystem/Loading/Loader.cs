/*
 * Runs a list of loading steps one after another as Unity coroutines and reports progress through
 * events. Steps can only be set or added while no load is running. Load starts the sequence and
 * awaits each step's coroutine in turn, adding an equal share of progress per step. FinishLoading
 * then clears IsLoading and raises OnLoadingFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps;
using Galbezo.Scripts.Logger;
using UnityEngine;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading
{
    public class Loader : MonoBehaviour
    {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(Loader));

        /// <summary>
        /// Index of the step currently running; it keeps the last index after loading ends.
        /// </summary>
        private int loadingStepIndex;

        private readonly List<ILoadingStep> loadingSteps = new List<ILoadingStep>();

        /// <summary>
        /// Shared by all steps and reset after each one, so each logged time covers a single step.
        /// </summary>
        private readonly Stopwatch stopWatch = new Stopwatch();

        public event Action<float> OnLoadingProgressUpdated;
        public event Action OnLoadingFinished;

        public bool IsLoading { get; private set; }
        public float LoadingProgress { get; private set; }

        public int CurrentLoadingStep => loadingStepIndex;
        public int StepCount => loadingSteps.Count;

        public void SetLoadingSteps(IEnumerable<ILoadingStep> steps)
        {
            if (IsLoading)
            {
                LOGGER.LogWarning("Setting loading steps denied! Load process is running!");
                return;
            }

            loadingSteps.Clear();
            loadingSteps.AddRange(steps);
        }

        public void AddLoadingStep(ILoadingStep step)
        {
            if (IsLoading)
            {
                LOGGER.LogWarning("Adding loading steps denied! Load process is running!");
                return;
            }

            loadingSteps.Add(step);
        }

        public void Load()
        {
            if (IsLoading)
            {
                LOGGER.LogWarning("Already loading!");
                return;
            }

            // If there are no loading steps left,
            // Loading is already finished....
            if (loadingSteps.Count <= 0)
            {
                // IsLoading is set first because FinishLoading raises its events only while
                // IsLoading is true; without it an empty loader would never report completion.
                IsLoading = true;
                FinishLoading();
                return;
            }

            IsLoading = true;

            StartCoroutine(ExecuteLoading());
        }

        private IEnumerator ExecuteLoading()
        {
            // This fires an event only if progress was not already 0. After a previous full load
            // it is 1, so the reset is reported.
            UpdateLoadingProgress(0);

            // Each step is worth an equal share, whatever its duration: with 4 steps, finishing
            // the step at index 1 reports (1 + 1) × 0.25 = 0.5.
            var percentagePerStep = 1.0f / loadingSteps.Count;

            for (var index = 0; index < loadingSteps.Count; index++)
            {
                loadingStepIndex = index;

                var loadingStep = loadingSteps[index];
                var loadingStepTypeName = loadingStep.GetType().Name;

                LOGGER.LogDebug("Starting loading of step '{0}'", loadingStepTypeName);

                stopWatch.Start();

                // Execute Step coroutine.
                yield return StartCoroutine(loadingStep.Execute());

                // This line is reached only after the step's coroutine finishes, because yielding
                // the Coroutine returned by StartCoroutine suspends this one until then.
                stopWatch.Stop();

                LOGGER.LogDebug("Finished loading step '{0}' after {1}ms", loadingStepTypeName,
                                stopWatch.ElapsedMilliseconds);

                stopWatch.Reset();

                // Update loading progress...
                UpdateLoadingProgress((loadingStepIndex + 1) * percentagePerStep);

                // Waits one frame between steps.
                yield return null;
            }

            FinishLoading();
        }

        private void FinishLoading()
        {
            if (IsLoading)
            {
                IsLoading = false;

                LOGGER.LogDebug("Finished loading!");

                OnLoadingProgressUpdated.TryInvoke(1);
                OnLoadingFinished.TryInvoke();
            }
        }

        private void UpdateLoadingProgress(float progress)
        {
            progress = Mathf.Clamp01(progress);

            if (progress != LoadingProgress)
            {
                LoadingProgress = progress;

                LOGGER.LogDebug("Loading progress updated: {0}", progress);

                OnLoadingProgressUpdated.TryInvoke(LoadingProgress);
            }
        }
    }
}
