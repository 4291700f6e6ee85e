using Assets._SuperSpellSaga.Scripts.Debugging;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using GameUtilities.Communication.Registries.impl;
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
                var cheats = menu.AddCheatDialog();
                var panel = MenuScene.Child("DebugPanel", menu.Dialogs.gameObject).AddComponent<MainMenuDebugPanel>();
                menu.Load();
                string toast = null;
                GlobalContext.GetSignal<ShowToastSignal>().AddListener(vo => toast = vo.MessageLocaKey);

                panel.UnlockAll();
                Assert.Same(cheats, menu.Dialogs.GetForegroundDialog());
                cheats.SetAllCurrenciesTo50000();
                menu.Start.Run(1f);

                Assert.Equal(50000, (int)menu.Profile.SoftCurrency);
                Assert.Equal(50000, (int)menu.Profile.HardCurrency);
                Assert.Equal("Cheat Executed", toast);
            }
        }
    }
}
