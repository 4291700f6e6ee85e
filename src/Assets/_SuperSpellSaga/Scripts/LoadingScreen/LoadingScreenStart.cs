/*
 * Runs the startup loading screen: it opens the scene-loading dialog, asks for local player data,
 * and chooses where to go once the player profile arrives. Awake subscribes to
 * PlayerProfileUpdatedSignal before Start dispatches LoadLocalPlayerDataSignal, so the listener is
 * in place before the data is requested. A negative tutorial progress sets up the tutorial game
 * mode and dispatches a game scene load. Any other value runs LoadMenu, which loads the menu scene
 * additively, makes it the active scene and unloads this one. While that load runs, Update fills
 * the dialog's bar from 12 to 100.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SceneLoading;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Core.Signals;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.LoadingScreen
{
    public class LoadingScreenStart : MonoBehaviour
    {
        [SerializeField]
        DialogController dialogController;
        [SerializeField]
        SceneLoadingDialog loadingDialog;
        [SerializeField]
        float waitDuration = 1.0f;

        [SerializeField]
        TutorialGameModeDefinition tutorialGameMode;


        /// <summary>
        /// The bar is set to 12 before the menu load starts, and Update adds up to 88 for the load
        /// itself, so the two parts add up to 100.
        /// </summary>
        const int preSceneLoadingProgress = 12;   // => 100% - 88%, see below

        bool isLoadingScene;
        AsyncOperation sceneLoadingOperation;


        void Awake()
        {
            // Set to true by the first profile event; it stops a repeated event from starting a
            // second scene load.
            isLoadingScene = false;

            // Subscribing here rather than in Start means a profile update raised by the
            // LoadLocalPlayerDataSignal dispatched in Start is not missed.
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListenerOnce(OnPlayerProfileLoaded);
        }

        void Start()
        {
            var context = new SceneLoadingDialogContext(true, true, null);
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<SceneLoadingDialog>(context);

            // Shows an initial 5 on the bar while the player data is being requested.
            loadingDialog.SetLoadingProgress(5);

            GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
        }

        void OnDestroy()
        {
            // Covers the case where this object is destroyed before any profile arrived, so the
            // listener does not outlive it.
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnPlayerProfileLoaded);
        }

        void OnPlayerProfileLoaded(Features.SpellSystem.EffectSystem.VOs.PlayerProfileVO profile)
        {
            // The handler unsubscribes itself as well, so later profile updates no longer reach
            // this loading screen.
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnPlayerProfileLoaded);

            // Guard against running the load twice: once a scene load has started, later calls
            // return at once.
            if (isLoadingScene)
            {
                return;
            }
            isLoadingScene = true;

            // A tutorial progress below zero sends the player straight into the tutorial match
            // instead of the menu.
            if (profile.TutorialProgress.Value < 0)
            {
                // This path does not track the load operation, so the bar jumps straight to 100.
                loadingDialog.SetLoadingProgress(100);

                GlobalContext.GetSignal<ConfigureMatchSignal>().Dispatch(tutorialGameMode);

                GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(new LoadSceneVO(Constants.Scenes.Game) {
                    AsyncLoading = true,
                });
            }
            else
            {
                StartCoroutine(LoadMenu());
            }
        }

        void Update()
        {
            if (sceneLoadingOperation != null && !sceneLoadingOperation.isDone)
            {
                // Scales the operation's 0..1 progress into the 88 points left after
                // preSceneLoadingProgress. For example, progress 0.5 gives 44, so the bar shows 12
                // + 44 = 56.
                var sceneLoadingProgress = 88.0f * sceneLoadingOperation.progress;
                loadingDialog.SetLoadingProgress(preSceneLoadingProgress + Mathf.RoundToInt(sceneLoadingProgress));
            }
        }

        IEnumerator LoadMenu()
        {
            // clean up scene before loading
            loadingDialog.SetLoadingProgress(preSceneLoadingProgress);

            if (EventSystem.current != null)
            {
                // This scene's EventSystem and DialogController are removed before the menu scene
                // is added on top, so only one of each is left running.
                Destroy(EventSystem.current.gameObject);
            }
            Destroy(dialogController);

            sceneLoadingOperation = SceneManager.LoadSceneAsync(Constants.Scenes.Menu.SceneName, LoadSceneMode.Additive);
            // Yielding on the AsyncOperation resumes the coroutine only after the additive load
            // has finished.
            yield return sceneLoadingOperation;

            // now switch to new cassette
            sceneLoadingOperation = null;
            // sceneLoadingOperation was cleared just before this, so Update stops writing progress
            // and cannot overwrite the 100 set below. Making the menu the active scene means newly
            // created objects go into it rather than into the loading scene, which is about to be
            // unloaded.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(Constants.Scenes.Menu.SceneName));
            loadingDialog.SetLoadingProgress(100);

            // optional little waiting
            yield return new WaitForSeconds(waitDuration);

            // remove loading scene
            yield return SceneManager.UnloadSceneAsync(gameObject.scene);
        }
    }
}
