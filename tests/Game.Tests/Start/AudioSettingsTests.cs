using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem.Signals;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Start
{
    public class AudioSettingsTests
    {
        [Fact]
        public void VolumeSetIsSavedAndLoadedByTheNextCoreContext()
        {
            using (var start = new GameStart())
            {
                start.Boot();
                Assert.Equal(1f, GlobalContext.GetService<AudioPlayerService>().GetVolume(EAudioCategory.Background));

                GlobalContext.GetSignal<SetAudioVolumeSignal>().Dispatch(EAudioCategory.Background, 0.25f);
                GameStart.ReleaseRealtimeTimer();
                GlobalContext.UninstallContext("Core");
                start.Boot();

                var audio = GlobalContext.GetService<AudioPlayerService>();
                Assert.Equal(0.25f, audio.GetVolume(EAudioCategory.Background));
                Assert.Equal(1f, audio.GetVolume(EAudioCategory.Effect));
            }
        }
    }
}
