/*
 * Covers two ways a backend request can fail and reach the player as a popup. In the first, the
 * dev connection provider is set to fail before boot: loading the returning player's data then
 * leaves the connection closed, no profile arrives, and the no-internet popup opens. In the
 * second, a loaded player sends a request with an id the server does not serve, and its default
 * exception handler leads to the general error popup. Both tests listen on OpenDialogSignal and
 * read the header key of the popup's context.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.RemoteRequests;
using Assets._SuperSpellSaga.Scripts.UISystem.Common.Dialogs.Contexts;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Galbezo.Network.Connection;
using Galbezo.Network;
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
                // The flag is set on the provider before Boot, so the connection is set up to fail
                // from the start.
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
                // PlayerProfileUpdatedSignal never fired, so no profile reached the game.
                Assert.Null(profile);
                Assert.Equal("label_ex_no_internet_header", ((PopUpDialogContext)dialog.Context).HeaderLocaKey);
            }
        }

        [Fact]
        public void RequestTheServerHasNoAnswerForReachesTheErrorPopup()
        {
            using (var start = new GameStart())
            {
                start.LoadPlayer();
                OpenDialogVO dialog = null;
                GlobalContext.GetSignal<OpenDialogSignal>().AddListener(vo => dialog = vo);

                UnknownRequest.SendRequest<BackendUser>(false, UnknownRequest.DefaultExceptionHandler);
                start.Run(1f);

                // The dialog holds the last popup opened, and its header is the general error, not
                // the no-internet one.
                Assert.Equal("label_ex_general_header", ((PopUpDialogContext)dialog.Context).HeaderLocaKey);
            }
        }

        /// <summary>A request of an id that the server does not serve.</summary>
        private sealed class UnknownRequest : ASuperSpellBackendRequest<UnknownRequest>
        {
            /// <summary>
            /// The request id is all that sets this request apart; it is sent as a GET.
            /// </summary>
            public override string RequestId => "test/unknown";

            public override EHttpMethodType MethodType => EHttpMethodType.GET;
        }
    }
}
