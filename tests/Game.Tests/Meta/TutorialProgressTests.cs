using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using Game.Tests.Start;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Meta
{
    public class TutorialProgressTests
    {
        /// <summary>The tutorial config as a scene's context installs it, over the core context.</summary>
        private static ITutorialModel InstallTutorial()
        {
            Assert.True(GlobalContext.InstallContext(new GameContext("Tutorial", ScriptableObject.CreateInstance<CoreTutorialConfig>())));
            return GlobalContext.GetModel<ITutorialModel>();
        }

        [Fact]
        public void FinishedTutorialIsSavedAndLoadedByTheNextTutorialContext()
        {
            using (var start = new GameStart())
            {
                start.Boot();
                var tutorial = InstallTutorial();
                Assert.False(tutorial.IsTutorialFinished("FirstFight"));

                GlobalContext.GetSignal<RegisterFinishedTutorialSignal>().Dispatch("FirstFight");
                GlobalContext.UninstallContext("Tutorial");
                tutorial = InstallTutorial();

                Assert.True(tutorial.IsTutorialFinished("FirstFight"));
                Assert.False(tutorial.IsTutorialFinished("UpgradeSpell"));
            }
        }
    }
}
