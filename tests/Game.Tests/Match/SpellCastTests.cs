using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// Spells cast as a player casts them (a chain selected on the grid and locked in), each
    /// changing what the next hit does: a heal, a shield and a damage-over-time token.
    /// </summary>
    [Collection("GlobalContext")]
    public class SpellCastTests : System.IDisposable
    {
        private readonly MatchScene scene = new MatchScene();

        public void Dispose()
        {
            scene.Dispose();
        }

        [Fact]
        public void HealCastRaisesHealthAfterAHit()
        {
            scene.Start(scene.Heal);
            MatchScene.Cast(scene.Opponent, MatchScene.FindChain(scene.Opponent, scene.Bolt));
            Assert.True(scene.FramesUntil(() => scene.Me.Hitpoints < scene.Me.MaxHitpoints));
            var afterHit = (int)scene.Me.Hitpoints;

            MatchScene.Cast(scene.Me, MatchScene.FindChain(scene.Me, scene.Heal));

            Assert.True(scene.FramesUntil(() => scene.Me.Hitpoints > afterHit));
            scene.AssertNoException();
        }

        [Fact]
        public void ShieldCastMakesTheNextHitSmaller()
        {
            scene.Start(scene.Shield);
            var boltPower = 0;
            GlobalContext.GetSignal<ActivateSpellSignal>().AddListener(cast => boltPower = cast.Caster == scene.Opponent ? (int)cast.CastPower : boltPower);
            MatchScene.Cast(scene.Me, MatchScene.FindChain(scene.Me, scene.Shield));
            scene.Frames(20);

            MatchScene.Cast(scene.Opponent, MatchScene.FindChain(scene.Opponent, scene.Bolt));

            Assert.True(scene.FramesUntil(() => scene.Me.Hitpoints < scene.Me.MaxHitpoints));
            Assert.True(scene.Me.MaxHitpoints - scene.Me.Hitpoints < boltPower);
            scene.AssertNoException();
        }

        [Fact]
        public void PoisonTokenHurtsTheOpponentOverTime()
        {
            scene.Start(scene.Poison);
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(scene.Opponent);

            MatchScene.Cast(scene.Me, MatchScene.FindChain(scene.Me, scene.Poison));

            Assert.True(scene.FramesUntil(() => grid.GetEntries().Any(e => e.Attachment is TokenEntryAttachment)));
            Assert.True(scene.FramesUntil(() => scene.Opponent.Hitpoints < scene.Opponent.MaxHitpoints));
            scene.AssertNoException();
        }
    }
}
