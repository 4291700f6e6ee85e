using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.TutorialSteps.impl.General;
using Game.Tests.Meta;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Tutorial
{
    public class MenuTutorialTests
    {
        [Fact]
        public void FirstFightTutorialOfANewPlayerLeadsToTheFightAndItsProgressIsKept()
        {
            using (var menu = new MenuScene(tutorials: true))
            {
                Assert.Equal(-1, menu.Profile.TutorialProgress.Value);
                menu.Load();
                // the menu scene's tutorial controller, which lists the shipped menu tutorials
                var tutorial = Object.FindObjectOfType<MenuTutorialController>();
                var finished = 0;
                tutorial.TutorialFinishedSignal.AddListener(() => finished++);
                menu.Start.Run(1f);
                Assert.True(tutorial.IsRunning);

                // the welcome dialogue, tapped on line by line
                while (Object.FindObjectOfType<DialogueTutorialPanelScript>() is DialogueTutorialPanelScript dialogue)
                {
                    dialogue.GetComponentInChildren<Button>().onClick.Invoke();
                    menu.Start.Run(0.5f);
                }
                // the hint on the fight button: the player taps it, which opens the fight's matchmaking
                var hint = Object.FindObjectOfType<TutorialUIPanelScript>();
                menu.Start.Run(0.5f);
                hint.GetComponentInChildren<Button>().onClick.Invoke();
                Taps.Fight(menu);

                Assert.Equal(1, finished);
                Assert.Equal(1, menu.Profile.TutorialProgress.Value);
                // the server kept it: the next login brings it back
                var loggedIn = false;
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListenerOnce(profile => loggedIn = true);
                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                menu.Start.Run(1f);
                Assert.True(loggedIn);
                Assert.Equal(1, menu.Profile.TutorialProgress.Value);
            }
        }
    }
}
