using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Start
{
    public class LocalizationTests
    {
        [Fact]
        public void ChangingTheLanguageLoadsItsTexts()
        {
            using (var start = new GameStart())
            {
                start.Boot();
                var localization = GlobalContext.GetService<LocalizationService>();
                var changed = 0;
                GlobalContext.GetSignal<LanguageChangedSignal>().AddListener(() => changed++);
                Assert.Equal("Mage", localization.GetText("hero_mage_name"));

                GlobalContext.GetSignal<ChangeLanguageSignal>().Dispatch("de-DE");

                Assert.Equal(1, changed);
                Assert.Equal("de-DE", localization.GetCurrentLanguage().languageCode);
                Assert.Equal("Magierin", localization.GetText("hero_mage_name"));
                Assert.Equal("|no_such_key|", localization.GetText("no_such_key"));
            }
        }
    }
}
