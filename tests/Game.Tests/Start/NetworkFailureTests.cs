using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Galbezo.Network.Connection;
using GameUtilities.Communication.Registries.impl;
using SuperSpellSaga.Network.ConnectionProvider;
using UnityEngine;
using Xunit;

namespace Game.Tests.Start
{
    public class NetworkFailureTests
    {
        [Fact]
        public void LostConnectionFailsThePlayersRequestWithTheNoNetworkPopup()
        {
            using (var start = new GameStart())
            {
                var provider = Resources.Load<DevConnectionProvider>("Network/DevConnectionProvider");
                JsonUtility.FromJsonOverwrite("{\"failConnection\": true}", provider);
                start.ReturningPlayer("player-1");
                start.Boot();
                PlayerProfileVO profile = null;
                OpenDialogVO dialog = null;
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(p => profile = p);
                GlobalContext.GetSignal<OpenDialogSignal>().AddListener(vo => dialog = vo);

                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                start.Run(1f);

                Assert.False(GlobalContext.GetService<IBackendConnetion>().IsConnected);
                Assert.Null(profile);
                Assert.Equal("label_ex_no_internet_header", ((PopUpDialogContext)dialog.Context).HeaderLocaKey);
            }
        }
    }
}
