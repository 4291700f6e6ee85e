/*
 * Runs main-menu tutorials in the order of an inspector array, using the profile's tutorial
 * progress value as the index. On Start it registers a timer callback when a tutorial remains, or
 * destroys itself when none is left. On each tick, if no tutorial is running and the selected
 * definition reports it is ready, its steps are registered and the base controller starts them.
 * OnDestroy removes the timer.
 */
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.impl
{
    public class MenuTutorialController : TutorialController
    {
        [SerializeField] private AMainMenuTutorialSequenceDefinition[] tutorials;

        private TimerHandle timerHandle;

        public void Start()
        {
            var nextTutorial = GetNextTutorial();
            if (nextTutorial != null)
            {
                // The handle is kept so OnDestroy can remove this callback.
                timerHandle = GlobalContext.GetService<TimerService>().AddTimer(OnTimerUpdate, 0.25f, true);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void OnDestroy()
        {
            if (timerHandle != null)
            {
                // timerHandle stays null when Start destroyed the object without adding a timer.
                GlobalContext.GetService<TimerService>().RemoveTimer(timerHandle);
                timerHandle = null;
            }
        }

        private void OnTimerUpdate()
        {
            if (CanStartNewTutorial())
            {
                var nextTutorial = GetNextTutorial();
                if (nextTutorial != null && nextTutorial.IsReadyToStart())
                {
                    StartContextTutorial(nextTutorial);
                }
            }
        }

        private bool CanStartNewTutorial()
        {
            // True before any tutorial was started, or after a started tutorial's coroutine has
            // ended.
            return !IsStarted || (IsStarted && !IsRunning);
        }

        private AMainMenuTutorialSequenceDefinition GetNextTutorial()
        {
            var profile = GlobalContext.GetModel<IGameState>().Profile;
            // A missing profile, a missing array or progress at or beyond the array length all
            // yield null. With 3 tutorials, progress 3 returns null.
            if (profile != null && tutorials != null && profile.TutorialProgress.Value < tutorials.Length)
            {
                // Negative progress is clamped to 0, so -1 picks tutorials[0]. Progress 2 with 3
                // tutorials picks tutorials[2].
                return tutorials[Mathf.Max(profile.TutorialProgress.Value, 0)];
            }
            return null;
        }

        private void StartContextTutorial(AMainMenuTutorialSequenceDefinition tutorial)
        {
            if (CanStartNewTutorial())
            {
                // The definition receives this controller, and its steps are queued before
                // StartTutorial runs them.
                RegisterSteps(tutorial.GetTutorialSteps(this));
                StartTutorial();
            }
        }
    }
}
