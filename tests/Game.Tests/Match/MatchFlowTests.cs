using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// A bot match of the shipped bot game mode as the game scene runs it: the match loading
    /// controller plays the intro, loads the arena, spells, grids and match UI and starts the
    /// match; the player chains spell scrolls through the grid input, the bot casts back, and a
    /// kill ends the match with its result.
    /// </summary>
    [Collection("GlobalContext")]
    public class MatchFlowTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void BotMatchIsPlayedToItsResult()
        {
            scene.Load();
            MatchResultVO result = null;
            GlobalContext.GetSignal<MatchFinishedSignal>().AddListener(r => result = r);

            Assert.True(scene.ChainUntil(() => result != null));

            Assert.False(result.IsDraw);
            Assert.True(result.Loser.IsKilled);
            Assert.False(result.Winner.IsKilled);
            Assert.True(scene.Me.Hitpoints < scene.Me.MaxHitpoints);
            scene.AssertNoException();
        }
    }
}
