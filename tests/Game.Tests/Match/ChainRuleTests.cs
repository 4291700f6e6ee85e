using System.Collections.Generic;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// What casting rests on: the chain rules refusing an invalid chain, the cast queue's order,
    /// and the grid filling the cells of a cast chain again.
    /// </summary>
    [Collection("GlobalContext")]
    public class ChainRuleTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void ChainOfOneEntryIsRefused()
        {
            scene.Start();
            var failed = false;
            var lockedIn = false;
            GlobalContext.GetSignal<SpellChainLockInFailedSignal>().AddListener(chain => failed = true);
            GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(chain => lockedIn = true);
            var spell = MatchScene.FindChain(scene.Me, scene.Bolt)[0];

            MatchScene.Cast(scene.Me, new[] { spell });

            Assert.True(scene.FramesUntil(() => failed));
            Assert.False(lockedIn);
            Assert.Contains(spell, GlobalContext.GetModel<IGridModel>().GetGrid(scene.Me).GetEntries());
            scene.AssertNoException();
        }

        [Fact]
        public void TwoQueuedCastsResolveInTheirOrder()
        {
            scene.Start();
            IGridEntry[] first = null;
            IGridEntry[] second = null;
            Assert.True(scene.FramesUntil(() => (first = MatchScene.FindChain(scene.Me, scene.Bolt)) != null
                && (second = MatchScene.FindChain(scene.Me, scene.Bolt, first)) != null));
            var queued = new List<SpellCastVO>();
            var resolved = new List<SpellCastVO>();
            GlobalContext.GetSignal<AddSpellToCastQeueSignal>().AddListener(queued.Add);
            GlobalContext.GetSignal<ActivateSpellSignal>().AddListener(resolved.Add);

            MatchScene.Cast(scene.Me, first);
            MatchScene.Cast(scene.Me, second);

            Assert.True(scene.FramesUntil(() => resolved.Count == 2));
            Assert.Equal(queued, resolved);
            scene.AssertNoException();
        }

        [Fact]
        public void CastChainsCellsAreFilledAgain()
        {
            scene.Start();
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(scene.Me);
            // A fuller grid, so that entries stand on the chain and have to fall into its cells.
            Assert.True(scene.FramesUntil(() => grid.GetEntryCount() >= 12));
            var chain = MatchScene.FindChain(scene.Me, scene.Bolt);
            var cells = chain.Select(e => (X: (int)e.Coordinates.X, Y: (int)e.Coordinates.Y)).ToArray();

            MatchScene.Cast(scene.Me, chain);

            Assert.True(scene.FramesUntil(() => !grid.GetEntries().Intersect(chain).Any()));
            Assert.True(scene.FramesUntil(() => cells.All(c => grid.GetEntry(c.X, c.Y) != null)));
            scene.AssertNoException();
        }
    }
}
