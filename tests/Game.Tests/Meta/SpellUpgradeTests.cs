using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Meta
{
    public class SpellUpgradeTests
    {
        [Fact]
        public void SpellIsUpgradedForItsCostAndTheRequestConfirmsIt()
        {
            using (var start = new GameStart())
            {
                var profile = start.LoadPlayer();
                var hero = profile.ActiveCharacter;
                var fireball = hero.SpellTree.GetSpell(1);
                fireball.SpellPoints = 5;
                SpellVO confirmed = null;
                GlobalContext.GetSignal<SpellUpgradeFinishedSignal>().AddListener(spell => confirmed = spell);

                GlobalContext.GetSignal<UpgradeSpellSignal>().Dispatch(fireball);
                start.Run(1f);

                Assert.Equal(2, (int)fireball.Level);
                Assert.Equal(0, (int)fireball.SpellPoints);
                Assert.Equal(5, (int)fireball.PaidSpellPoints);
                Assert.Equal(450, (int)profile.SoftCurrency);
                Assert.Equal(10, (int)hero.Xp);
                Assert.Same(fireball, confirmed);
            }
        }
    }
}
