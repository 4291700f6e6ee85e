using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Match
{
    /// <summary>
    /// Shipped spells cast through the grid input, each doing what its sequence holds beside its
    /// hit: the ice shard's shield makes the bot's next spell hit smaller, the thorns grow a token
    /// on the bot's grid that hurts it over time.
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
        public void IceShardsShieldMakesTheNextHitSmaller()
        {
            scene.Load();
            DamageBlockVO block = null;
            GlobalContext.GetSignal<SpellBlockedSignal>().AddListener(blocked => block = blocked.DamageVo.Target == scene.Me ? blocked : block);
            var shielded = false;
            GlobalContext.GetSignal<ActiveSpellEffectSetSignal>().AddListener(active => shielded |= active.SpellData.Caster == scene.Me);

            // The ice shard is cast whenever the grid holds it and no shield is up, until the bot's spell
            // hits one: the shards kept while shielded do not wear the bot down before that.
            Assert.True(scene.ChainUntil(() => block != null, spell => spell.name == "IceShard",
                () => !GlobalContext.GetModel<IActiveSpellEffectModel>().HasActiveSpellEffect(scene.Me)));
            Assert.True(shielded);
            Assert.True(block.DamageVo.Damage < block.OriginalDamage);
            scene.AssertNoException();
        }

        [Fact]
        public void ThornsTokenHurtsTheOpponentOverTime()
        {
            scene.Load();
            Assert.True(scene.GrowThornsOnTheBot());
            Assert.True(scene.FramesUntil(() => scene.Opponent.Hitpoints < scene.Opponent.MaxHitpoints, 300));
            scene.AssertNoException();
        }
    }
}
