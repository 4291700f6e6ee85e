using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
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
        /// <summary>The menu tutorials in the order of the tutorial progress they stand for.</summary>
        private const string Tutorials = "[\"Tutorial/Menu/FirstFight\", \"Tutorial/Menu/StartQuest\", \"Tutorial/Menu/UpgradeSpell\", "
            + "\"Tutorial/Menu/StartQuest2\", \"Tutorial/Menu/UpgradeSpell2\", \"Tutorial/Menu/Reminder\", \"Tutorial/Menu/HeroLevelUp\", "
            + "\"Tutorial/Menu/Deckbuild\", \"Tutorial/Menu/NoKeys\", \"Tutorial/Menu/CollectKeys\"]";

        private static void Tap(Component view)
        {
            view.GetComponentInChildren<Button>().onClick.Invoke();
        }

        [Fact]
        public void FirstFightTutorialOfANewPlayerLeadsToTheFightAndItsProgressIsKept()
        {
            using (var menu = new MenuScene())
            {
                Assert.Equal(-1, menu.Profile.TutorialProgress.Value);
                menu.Load();
                // the menu scene's tutorial controller, its tutorials set as the scene sets them
                var scene = new GameObject("MenuTutorial");
                scene.SetActive(false);
                var tutorial = scene.AddComponent<MenuTutorialController>();
                JsonUtility.FromJsonOverwrite("{\"tutorials\": " + Tutorials + "}", tutorial);
                scene.SetActive(true);
                var finished = 0;
                tutorial.TutorialFinishedSignal.AddListener(() => finished++);
                menu.Start.Run(1f);
                Assert.True(tutorial.IsRunning);

                // the welcome dialogue, tapped on line by line
                while (Object.FindObjectOfType<DialogueTutorialPanelScript>() is DialogueTutorialPanelScript dialogue)
                {
                    Tap(dialogue);
                    menu.Start.Run(0.5f);
                }
                // the hint on the fight button: the player taps it, which opens the fight's matchmaking
                var hint = Object.FindObjectOfType<TutorialUIPanelScript>();
                menu.Start.Run(0.5f);
                Tap(hint);
                Tap(menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>().GetComponentsInChildren<Button>().First(button => button.transform.parent.GetComponent<MapTabPanel>() != null && button.name == "Fight"));
                menu.Start.Run(1f);

                Assert.Equal(1, finished);
                Assert.Equal(1, menu.Profile.TutorialProgress.Value);
                // the server kept it: the next login brings it back
                var loggedIn = false;
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListenerOnce(profile => loggedIn = true);
                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                menu.Start.Run(1f);
                Assert.True(loggedIn);
                Assert.Equal(1, menu.Profile.TutorialProgress.Value);
                // the fight's matchmaking searches online: it is ended, as the matchmaking tests end theirs
                Multiplayer.Frames.Disconnect();
            }
        }
    }
}
