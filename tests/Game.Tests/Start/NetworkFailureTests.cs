using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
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
        public void FailingConnectionLeavesThePlayersRequestUnanswered()
        {
            using (var start = new GameStart())
            {
                var provider = Resources.Load<DevConnectionProvider>("Network/DevConnectionProvider");
                JsonUtility.FromJsonOverwrite("{\"failConnection\": true}", provider);
                start.ReturningPlayer("player-1");
                start.Boot();
                string requested = null;
                PlayerProfileVO profile = null;
                GlobalContext.GetSignal<RequestingLoginSignal>().AddListener(id => requested = id);
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(p => profile = p);

                GlobalContext.GetSignal<LoadLocalPlayerDataSignal>().Dispatch();
                start.Run(5f);

                Assert.Equal("player-1", requested);
                Assert.False(GlobalContext.GetService<IBackendConnetion>().IsConnected);
                Assert.Null(profile);
            }
        }
    }
}
