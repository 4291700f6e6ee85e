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
    /// What casting rests on, in a bot match of the shipped data: the chain rules refusing a chain
    /// of one entry, the cast queue's order, and the grid filling the cells of a cast chain again.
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
            scene.Load();
            var failed = false;
            var lockedIn = false;
            GlobalContext.GetSignal<SpellChainLockInFailedSignal>().AddListener(chain => failed |= chain.Owner == scene.Me);
            GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(chain => lockedIn |= chain.Owner == scene.Me);
            IGridEntry[] chain = null;
            Assert.True(scene.FramesUntil(() => (chain = MatchScene.FindChain(scene.Me)) != null));

            MatchScene.Chain(chain[0]);

            Assert.True(scene.FramesUntil(() => failed));
            Assert.False(lockedIn);
            Assert.Contains(chain[0], GlobalContext.GetModel<IGridModel>().GetGrid(scene.Me).GetEntries());
            scene.AssertNoException();
        }

        [Fact]
        public void TwoQueuedCastsResolveInTheirOrder()
        {
            scene.Load();
            IGridEntry[] first = null;
            IGridEntry[] second = null;
            Assert.True(scene.FramesUntil(() => (first = MatchScene.FindChain(scene.Me)) != null));
            var queued = new List<SpellCastVO>();
            var resolved = new List<SpellCastVO>();
            GlobalContext.GetSignal<AddSpellToCastQeueSignal>().AddListener(cast => Add(queued, cast));
            GlobalContext.GetSignal<ActivateSpellSignal>().AddListener(cast => Add(resolved, cast));

            MatchScene.Chain(first);
            // The second chain is taken once no entry stands over an empty cell, so that none falls
            // while it is chained.
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(scene.Me);
            Assert.True(scene.FramesUntil(() => queued.Count == 1
                && grid.GetEntries().All(e => e.Coordinates.Y == 0 || grid.GetEntry(e.Coordinates.X, e.Coordinates.Y - 1) != null)
                && (second = MatchScene.FindChain(scene.Me, null, first)) != null, 300));
            MatchScene.Chain(second);

            Assert.True(scene.FramesUntil(() => resolved.Count == 2, 300));
            Assert.Equal(queued, resolved);
            scene.AssertNoException();
        }

        private void Add(List<SpellCastVO> casts, SpellCastVO cast)
        {
            if (cast.Caster == scene.Me)
            {
                casts.Add(cast);
            }
        }

        [Fact]
        public void CastChainsCellsAreFilledAgain()
        {
            scene.Load();
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(scene.Me);
            // A fuller grid, so that entries stand on the chain and have to fall into its cells.
            IGridEntry[] chain = null;
            Assert.True(scene.FramesUntil(() => grid.GetEntryCount() >= 12 && (chain = MatchScene.FindChain(scene.Me)) != null, 300));
            var cells = chain.Select(e => (X: e.Coordinates.X, Y: e.Coordinates.Y)).ToArray();

            MatchScene.Chain(chain);

            Assert.True(scene.FramesUntil(() => !grid.GetEntries().Intersect(chain).Any()));
            Assert.True(scene.FramesUntil(() => cells.All(c => grid.GetEntry(c.X, c.Y) != null), 300));
            scene.AssertNoException();
        }
    }
}
