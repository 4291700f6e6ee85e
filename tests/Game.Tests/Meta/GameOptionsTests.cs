/*
 * Sets the current culture to German for each test and restores the old one in Dispose, which
 * xUnit calls after every test because the class implements IDisposable. The test opens the
 * options from the map, picks English from the language list, mutes music and effects, and then
 * boots the core context again to check that the mutes are read back. A language that is not
 * listed is dispatched between these steps and must leave English in place.
 */
using System.Globalization;
using System.Linq;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Dialogs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Game.Tests.Start;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Meta.Taps;

namespace Game.Tests.Meta
{
    public class GameOptionsTests : System.IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so this holds the culture from
        /// before the German swap and Dispose can put it back.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public GameOptionsTests()
        {
            // the device is German
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
        }

        [Fact]
        public void OptionsOpenedFromTheMapOfAGermanDeviceSwitchTheLanguageAndKeepTheSoundsTurnedOff()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var map = menu.Foreground<MainDialog>().GetComponentInChildren<MapTabPanel>();
                Tap(map, "Options");
                menu.Start.Run(1f);
                var options = menu.Foreground<GameOptionsDialog>();
                var title = options.GetComponentsInChildren<TextMeshProUGUI>().Single(text => text.name == "Title");
                var languages = options.GetComponentsInChildren<LanguageSelectionWidget>();
                var localization = GlobalContext.GetService<LocalizationService>();
                Assert.Equal("Optionen", title.text);
                Assert.Equal("1.0.0 #1", options.GetComponentsInChildren<TextMeshProUGUI>().Single(text => text.name == "Version").text);

                // the list offers only the languages of the data; the player picks English
                Assert.Equal(new[] { "en-US", "de-DE" }, languages.Select(cell => cell.GetComponentInChildren<TextMeshProUGUI>().text));
                // Index 0 is the en-US cell, as the assert just above fixes the order.
                languages[0].GetComponent<Button>().onClick.Invoke();
                // fr-FR is not among the listed languages, and the asserts below show that English
                // stays current.
                GlobalContext.GetSignal<ChangeLanguageSignal>().Dispatch("fr-FR");
                menu.Start.Run(0.5f);

                Assert.Equal("Options", title.text);
                Assert.Equal("en-US", localization.GetCurrentLanguage().languageCode);
                // A missing key comes back wrapped in pipes and not empty or null.
                Assert.Equal("|no_such_key|", localization.GetText("no_such_key"));
                // Child 1 of each cell is active only on the English cell.
                Assert.Equal(new[] { true, false }, languages.Select(cell => cell.transform.GetChild(1).gameObject.activeSelf));

                // the player turns the music off, then the sound effects
                var audio = GlobalContext.GetService<AudioPlayerService>();
                var sounds = options.GetComponentInChildren<SoundsOptionWidget>();
                Tap(sounds, "Music");
                // Turning the music off sets the background volume to 0 at once, before any Run,
                // while effects stay at 1.
                Assert.Equal(new[] { 0f, 1f }, new[] { audio.GetVolume(EAudioCategory.Background), audio.GetVolume(EAudioCategory.Effect) });
                Tap(sounds, "Effects");
                menu.Start.Run(0.5f);

                // the next start's core context reads the kept volumes
                GameStart.ReleaseRealtimeTimer();
                // The realtime timer is released and the Core context uninstalled before Boot, and
                // the audio service is then fetched again from the new boot, so the mutes checked
                // below come from the kept volumes.
                GlobalContext.UninstallContext("Core");
                menu.Start.Boot();
                audio = GlobalContext.GetService<AudioPlayerService>();
                Assert.True(audio.IsMuted(EAudioCategory.Background));
                Assert.True(audio.IsMuted(EAudioCategory.Effect));
                // All is not muted even though both categories are, so muting is tracked per
                // category.
                Assert.False(audio.IsMuted(EAudioCategory.All));
            }
        }
    }
}
