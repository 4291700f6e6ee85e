using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views.ScrollVisualizers;
using Assets._SuperSpellSaga.Scripts.Features.MatchInputSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// The match grids show each entry in its cell, through the actions of the entry prefabs: a wave's
    /// entries drop into their cells, entries fall after a cast, a cast entry's view goes back to its
    /// pool, and a token grown by a spell flies to its cell.
    /// </summary>
    [Collection("GlobalContext")]
    public class GridEntryViewTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void EachEntryIsShownInItsCell()
        {
            scene.Load();
            var grids = GlobalContext.GetModel<IGridModel>();

            // A token grown by the thorns on the bot's grid flies to its cell.
            Assert.True(scene.GrowThornsOnTheBot());
            var opponentViews = grids.GridProjector.OpponentGrid;
            Assert.True(scene.FramesUntil(() => opponentViews.GetComponentsInChildren<AGridEntryVisualizer>().Any(view =>
                view.GridEntry.Attachment is TokenEntryAttachment && view.GridEntry.IsOnGrid
                && view.transform.localPosition == opponentViews.GetLocalPosition(view.GridEntry.Coordinates))));

            // The player chains four times more; once the moves are done, each entry of the player's grid
            // has one view, in its cell, and no other view is left.
            var chains = 0;
            GlobalContext.GetSignal<SpellChainLockedInSignal>().AddListener(chain => chains += chain.Owner == scene.Me ? 1 : 0);
            Assert.True(scene.ChainUntil(() => chains >= 4));
            var grid = grids.GridProjector.PlayerGrid;
            Assert.True(scene.FramesUntil(() =>
            {
                var views = grid.GetComponentsInChildren<AGridEntryVisualizer>();
                var entries = grids.GetGrid(scene.Me).GetEntries();
                return views.Length == entries.Count && entries.All(entry => views.Count(view => view.GridEntry == entry
                    && view.transform.localPosition == grid.GetLocalPosition(entry.Coordinates)) == 1);
            }));
            scene.AssertNoException();
        }
    }
}
