using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Start
{
    public class LocalPlayerTests
    {
        [Fact]
        public void ReturningPlayerGetsTheProfileFromTheOfflineServer()
        {
            using (var start = new GameStart())
            {
                start.ReturningPlayer("player-1");
                start.Boot();
                PlayerProfileVO profile = null;
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(p => profile = p);

                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                Assert.Null(profile);
                start.Run(1f);

                Assert.NotNull(profile);
                Assert.Equal("player-1", profile.PlayerId.ToString());
                Assert.Equal(500, (int)profile.SoftCurrency);
                Assert.Equal(50, (int)profile.HardCurrency);
                Assert.Equal(1, (int)profile.ActiveCharacter.CharacterDefinition.Id);
                Assert.Equal(2, profile.MapSlots.Count);
                Assert.Equal(1, (int)profile.MapSlots[0].ActiveMapReward.RewardDefinition.Id);
            }
        }
    }
}
