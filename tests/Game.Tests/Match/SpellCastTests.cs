using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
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
            var grid = GlobalContext.GetModel<IGridModel>().GetGrid(scene.Opponent);

            // A token grows only on a grid that is not full when the cast ends, a wave (3 entries) after
            // the chain: the thorns are kept till the bot's grid has room for more than a wave, or the bot
            // chains more than three entries, which leaves that room; a full grid of the player's is
            // cleared with another chain only when it holds no thorns.
            var bot = GlobalContext.GetModel<IMatchPlayerInputModel>().GetPlayerInputState(scene.Opponent);
            Assert.True(scene.ChainUntil(() => grid.GetEntries().Any(e => e.Attachment is TokenEntryAttachment),
                spell => spell.name == "Thorns", () => grid.Size - grid.GetEntryCount() > 3 || bot.CurrentSpellChain.ChainLength > 3));
            Assert.True(scene.FramesUntil(() => scene.Opponent.Hitpoints < scene.Opponent.MaxHitpoints, 300));
            scene.AssertNoException();
        }
    }
}
