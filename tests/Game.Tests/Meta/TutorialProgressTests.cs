using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Models;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals.Core;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Meta
{
    public class TutorialProgressTests
    {
        [Fact]
        public void FinishedTutorialIsSavedAndLoadedByTheNextStart()
        {
            using (var start = new GameStart())
            {
                start.Boot();
                var tutorial = GlobalContext.GetModel<ITutorialModel>();
                Assert.False(tutorial.IsTutorialFinished("FirstFight"));

                GlobalContext.GetSignal<RegisterFinishedTutorialSignal>().Dispatch("FirstFight");
                GlobalContext.UninstallContext("LoadingScreen");
                GlobalContext.UninstallContext("Core");
                start.Boot();
                var next = GlobalContext.GetModel<ITutorialModel>();

                Assert.NotSame(tutorial, next);
                Assert.True(next.IsTutorialFinished("FirstFight"));
                Assert.False(next.IsTutorialFinished("UpgradeSpell"));
            }
        }
    }
}
