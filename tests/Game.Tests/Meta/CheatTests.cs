using Assets._SuperSpellSaga.Scripts.Cheats;
using Assets._SuperSpellSaga.Scripts.Debugging;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Xunit;

namespace Game.Tests.Meta
{
    public class CheatTests
    {
        [Fact]
        public void CheatChosenInTheDebugPanelsDialogIsAppliedByTheServer()
        {
            using (var menu = new MenuScene())
            {
                menu.Load();
                var panel = new GameObject("DebugPanel").AddComponent<MainMenuDebugPanel>();
                string toast = null;
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(vo => toast = vo.MessageLocaKey);

                panel.UnlockAll();
                var cheats = menu.Foreground<CheatDialog>();
                cheats.SetAllCurrenciesTo50000();
                menu.Start.Run(1f);

                Assert.Equal(50000, (int)menu.Profile.SoftCurrency);
                Assert.Equal(50000, (int)menu.Profile.HardCurrency);
                Assert.Equal("Cheat Executed", toast);
            }
        }
    }
}
