/*
 * Boots the game and checks that the Core and LoadingScreen contexts are installed with the
 * bindings that the core context's configs make. Each assert resolves one service or model from
 * GlobalContext, so a config missing from the definition or the asset makes its lookup fail. The
 * values read, such as the start hero's name, spell 1, the en-US language and the soft currency's
 * name, show that the database, localization and currency data behind those bindings were loaded,
 * not only bound.
 */
using Assets._SuperSpellSaga.Scripts.Features.Common.Services;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Meta.Shop;
using Galbezo.Network.Connection;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Start
{
    public class CoreContextTests
    {
        [Fact]
        public void BootSceneContextInstallsTheCoreContextWithEveryConfigOfItsAsset()
        {
            using (var start = new GameStart())
            {
                start.Boot();

                Assert.True(GlobalContext.IsContextInstalled("Core"));
                Assert.True(GlobalContext.IsContextInstalled("LoadingScreen"));
                // configs the definition yields
                Assert.NotNull(GlobalContext.GetService<TimerService>());
                Assert.NotNull(GlobalContext.GetModel<ISceneModel>());
                Assert.NotNull(GlobalContext.GetService<AudioPlayerService>());
                Assert.NotNull(GlobalContext.GetService<ShopService>());
                // configs of the asset
                Assert.NotNull(GlobalContext.GetService<IBackendConnetion>());
                Assert.NotNull(GlobalContext.GetModel<IGameState>());
                // The start hero is the Mage, the hero whose spell tree the meta tests open.
                Assert.Equal("Mage", GlobalContext.GetModel<GameDatabaseModel>().Datbase.UserSetup.StartHero.name);
                Assert.NotNull(GlobalContext.GetService<SpellDatabaseService>().GetSpell(1));
                // The current language is expected to be en-US.
                Assert.Equal("en-US", GlobalContext.GetService<LocalizationService>().GetCurrentLanguage().languageCode);
                Assert.Equal("label_softCurrency", GlobalContext.GetService<CurrencyService>().GetCurrencyDefinition(Assets._SuperSpellSaga.Scripts.Meta.Definitions.ERewardType.SOFT_CURRENCY).CurrencyName);
            }
        }
    }
}
