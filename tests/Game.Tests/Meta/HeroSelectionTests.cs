using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network.Signals;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.Persistence.api;
using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Xunit;

namespace Game.Tests.Meta
{
    public class HeroSelectionTests
    {
        [Fact]
        public void SelectedHeroBecomesActiveAndIsSaved()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<CheatDialog>();
                menu.Start.Run(0.1f);
                menu.Foreground<CheatDialog>().UnlockAllCharacters();
                menu.Start.Run(1f);
                var druid = menu.Profile.Characters.Find(hero => hero.CharacterDefinition.Id == 2);
                var failed = 0;
                GlobalContext.GetSignal<BackendRequestFailedSignal>().AddListener((request, exception) => failed++);

                GlobalContext.GetSignal<SetLocalPlayerCharacterSignal>().Dispatch(druid);
                menu.Start.Run(1f);

                Assert.Same(druid, menu.Profile.ActiveCharacter);
                var saved = new PlayerProfileVO.Serializer().DeserializeFromBytes(
                    GlobalContext.GetService<ILocalStorageReader>().GetBytes("LOCAL_PLAYER_DATA"));
                Assert.Equal(2, (int)saved.ActiveCharacter.CharacterDefinition.Id);
                Assert.Equal(0, failed);
            }
        }
    }
}
