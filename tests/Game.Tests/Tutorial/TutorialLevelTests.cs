extern alias BootScene;

using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.impl;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial.Signals;
using CodeStage.AntiCheat.ObscuredTypes;
using Game.Tests.Match;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Tutorial
{
    /// <summary>
    /// The tutorial match as a new player meets it: the start sends the player into the Tutorial
    /// game mode, the game scene loads its first level, and the player follows what the level
    /// shows: taps the dialogue on, traces each path the grid shows.
    /// </summary>
    [Collection("GlobalContext")]
    public class TutorialLevelTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void FirstLevelIsPlayedFromANewPlayersStartAlongItsGuidedPaths()
        {
            BootScene::Player.Program.LoadBootScene();
            var paths = new Queue<IEnumerable<GridCoordinateVO>>();
            GlobalContext.GetSignal<ShowGridPathSignal>().AddListener(path => paths.Enqueue(path.Coordinates));
            MatchResultVO result = null;
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);

            // The level's last round ends a moment after the hit that kills the opponent, and its
            // last dialogue is tapped on too.
            TutorialController tutorial = null;
            var chains = 0;
            Assert.True(scene.FramesUntil(() =>
            {
                var dialogue = Object.FindObjectOfType<DialogueTutorialPanelScript>();
                if (dialogue != null)
                {
                    dialogue.GetComponent<Button>().onClick.Invoke();
                }
                if (paths.Count > 0 && GlobalContext.GetModel<IMatchPlayerInputModel>().InputAllowed)
                {
                    var grid = GlobalContext.GetModel<IGridModel>().GetGrid(scene.Me);
                    MatchScene.Chain(paths.Dequeue().Select(coordinate => (IGridEntry)grid.GetEntry(coordinate)).ToArray());
                    chains++;
                }
                // once, after the first path has hit the opponent, the player chains the next wave before its path shows
                else if (chains == 1 && scene.Opponent.Hitpoints < scene.Opponent.MaxHitpoints && MatchScene.FindChain(scene.Me) is IGridEntry[] early)
                {
                    MatchScene.Chain(early);
                    chains++;
                }
                tutorial = tutorial ?? Object.FindObjectOfType<TutorialController>();
                return result != null && !tutorial.IsRunning;
            }, 2000));

            Assert.True(result.Winner.IsLocalPlayer);
            Assert.Equal(0, (int)tutorial.RemainingTutorialSteps);
            Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_level_index", -1));
            scene.AssertNoException();
        }
    }
}
