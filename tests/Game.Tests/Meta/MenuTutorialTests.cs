using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Controllers.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Definitions.Menu;
using Game.Tests.Match;
using UnityEngine;
using Xunit;

namespace Game.Tests.Meta
{
    public class MenuTutorialTests
    {
        [Fact]
        public void UpgradeTutorialStartsOnceASpellCanBePaidAndWaitsForTheMapTab()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var sequence = ScriptableObject.CreateInstance<MainMenuTutorialUpgradeSpell>();
                var tutorial = new GameObject("MenuTutorial").AddComponent<MenuTutorialController>();
                Serialized.Set(tutorial, "tutorials", new AMainMenuTutorialSequenceDefinition[] { sequence });
                menu.Start.Run(1f);
                Assert.False(tutorial.IsStarted);

                menu.Profile.ActiveCharacter.SpellTree.GetSpell(1).SpellPoints = 5;
                menu.Start.Run(0.5f);
                menu.Start.Run(1f);

                // the first step, waiting for the main dialog's map tab, finds it and lets the next ones run
                Assert.True(tutorial.IsRunning);
                Assert.True((int)tutorial.RemainingTutorialSteps < sequence.GetTutorialSteps(tutorial).Count() - 1);
            }
        }
    }
}
