/*
 * Checks the PvP turn handshake over Photon in offline mode. The test installs MatchFixture with
 * PvPMatchPhotonConfig, records hash mismatch signals, creates an offline room and runs three
 * frames. Setting the fixture's CurrentTurn and dispatching TurnUpdatedSignal makes the local side
 * record its handshake for turn 1. An opponent handshake sent by RPC with the hash from
 * MatchHashService then completes that turn. The finally block removes the listener, disconnects
 * and uninstalls the context, so other tests in the Engine collection start clean.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Config;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Game.Match.Conditions;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Configs.impl;
using GameUtilities.Communication.Registries.impl;
using Xunit;

namespace Game.Tests.Multiplayer
{
    [Collection("Engine")]
    public class TurnHandshakeTests
    {
        /// <summary>
        /// With the PvP match's Photon bindings installed, a turn change sends the local handshake,
        /// and the opponent's handshake for that turn arriving on the match's RPC handler (view 124)
        /// with the same game hash completes the turn: the first-handshake condition holds and the
        /// turn's entry is agreed and removed, with no mismatch.
        /// </summary>
        [Fact]
        public void OpponentsHandshakeWithTheSameHashCompletesTheTurn()
        {
            var match = new MatchFixture();
            Assert.True(GlobalContext.InstallContext(new GameContext("pvp-match", match, new PvPMatchPhotonConfig())));
            var mismatches = new List<ObscuredInt>();
            // The delegate is stored in a variable so that the finally block removes exactly the
            // listener added here.
            System.Action<ObscuredInt> onMismatch = mismatches.Add;
            GlobalContext.GetSignal<HandshakeHashMismatchOccuredSignal>().AddListener(onMismatch);
            try
            {
                PhotonNetwork.offlineMode = true;
                Assert.True(PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 }, TypedLobby.Default));
                Frames.Run(3);
                // The condition is built over the player model from the installed context, so it
                // reads the fixture's two players.
                var firstHandshake = new FirstHandshakeReceivedCondition(GlobalContext.GetModel<IPlayerModel>());
                var handshakes = GlobalContext.GetModel<HandshakeModel>();

                match.State.CurrentTurn = 1;
                GlobalContext.GetSignal<TurnUpdatedSignal>().Dispatch();

                // So far only the local handshake exists, so the first-handshake condition is not
                // yet fulfilled.
                Assert.False(firstHandshake.IsFullfilled());
                Assert.NotNull(handshakes.GetEntry(1).LocalHandshake);

                // The opponent's hash is taken from the same service as the local one, so the two
                // are equal: the case without a mismatch.
                var hash = GlobalContext.GetService<MatchHashService>().GetGameHash();
                var theirs = new TurnHandshakeVO(match.Them.PlayerId, 1, hash);
                // In offline mode the RPC runs on this client, so the handler receives the
                // handshake as if it came from the opponent. The asserts that follow run with no
                // Run in between.
                PhotonView.Find(124).RPC("TransmitHandshakeRPC", PhotonTargets.AllBuffered, theirs);

                Assert.True(firstHandshake.IsFullfilled());
                // The opponent's reported turn is taken from the handshake's turn, 1.
                Assert.Equal(1, (int)match.Them.ReportedTurn);
                // With both handshakes agreeing, the entry for turn 1 is removed, which leaves the
                // model empty.
                Assert.Empty(handshakes.Handshakes);
                Assert.Empty(mismatches);
            }
            finally
            {
                GlobalContext.GetSignal<HandshakeHashMismatchOccuredSignal>().RemoveListener(onMismatch);
                Frames.Disconnect();
                GlobalContext.UninstallContext("pvp-match");
            }
        }
    }
}
