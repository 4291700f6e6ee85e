using Assets._SuperSpellSaga.Scripts.Features.Tutorial.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl.TutorialSteps;
using Game.Tests.Match;
using UnityEngine;
using Xunit;

namespace Game.Tests.Meta
{
    [Collection("GlobalContext")]
    public class MatchTutorialTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void GuidedChainStepsGoOnAsThePlayerStartsTheChainAndCastsIt()
        {
            scene.Load();
            // the guided part of the first match's tutorial: start a chain, then cast it
            var tutorial = new GameObject("Tutorial").AddComponent<TutorialController>();
            tutorial.RegisterSteps(new ITutorialStep[]
            {
                new WaitForSpellChainStartTutorialStep(scene.Me),
                new WaitForSpellCastTutorialStep()
            });
            var finishedSteps = 0;
            tutorial.TutorialStepFinishedSignal.AddListener(() => finishedSteps++);
            tutorial.StartTutorial();
            scene.Frames(10);
            Assert.Equal(0, finishedSteps);

            Assert.True(scene.FramesUntil(() => MatchScene.FindChain(scene.Me) != null));
            MatchScene.Chain(MatchScene.FindChain(scene.Me));
            scene.Frames(40);

            Assert.Equal(2, finishedSteps);
            Assert.False(tutorial.IsRunning);
            scene.AssertNoException();
        }
    }
}
