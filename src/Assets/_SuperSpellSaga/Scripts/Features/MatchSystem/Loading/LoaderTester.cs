/*
 * Test harness that drives a Loader on the same GameObject. It subscribes to the loader's events,
 * queues a spells step followed by an additive load of the GameUI scene, and starts loading,
 * showing progress as text and on a progress bar.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading.LoadingSteps;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using TMPro;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Loading
{
    public class LoaderTester : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI txt;
        [SerializeField] private ProgressBar progressBar;
        [SerializeField] private List<SpellDefinition> spells;

        private void Start()
        {
            var loader = gameObject.RequireComponent<Loader>();

            loader.OnLoadingFinished += () => { Debug.Log("Loading finished!"); };
            loader.OnLoadingProgressUpdated += OnProgressUpdated;

            loader.AddLoadingStep(new SpellsLoadingStep(spells));

            loader.AddLoadingStep(new AdditiveSceneLoadingStep(Scenes.GameUI));
            
            // Load is called last because the loader refuses new steps once loading is running.
            loader.Load();
        }

        private void OnProgressUpdated(float progress)
        {
            // The "0%" format multiplies by 100, so progress 0.5 shows as 50%.
            txt.SetText(progress.ToString("0%"));
            progressBar.SetProgress(progress);
        }
    }
}
