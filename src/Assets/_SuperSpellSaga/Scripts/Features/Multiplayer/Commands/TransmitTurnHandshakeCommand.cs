/*
 * Builds and sends the local player's handshake for the current turn. It stamps the local player
 * with that turn and the current time, packs player id, turn, game-state hash and pending actions
 * into a TurnHandshakeVO, stores it as the turn's local handshake, and sends it along with a debug
 * snapshot to the other clients. It then dispatches ValidateHandshakeSignal for that turn, because
 * handshakes from peers for it may already be waiting for the local one.
 */
using GameUtilities.Communication.Commands.api;
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Features.Common.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Components;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Commands
{
    public class TransmitTurnHandshakeCommand : ICommand
    {
        private readonly MatchRpcHandler rpcHandler;
        private readonly HandshakeModel model;

        public TransmitTurnHandshakeCommand(MatchRpcHandler rpcHandler, HandshakeModel model)
        {
            this.rpcHandler = rpcHandler;
            this.model = model;
        }

        public void Execute()
        {
            var gameHash = GlobalContext.GetService<MatchHashService>().GetGameHash();

            var player = GlobalContext.GetModel<IPlayerModel>().GetLocalPlayer();
            player.ReportedTurn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            player.ReportedTurnTime = UnityEngine.Time.time;

            var handshakeVo = new TurnHandshakeVO(player.PlayerId, player.ReportedTurn, gameHash);
            var actionModel = GlobalContext.GetModel<IMatchActionModel>();
            // The actions are added to the VO's own list; PendingActions itself is not cleared
            // here.
            handshakeVo.Actions.AddRange(actionModel.PendingActions);

            model.GetEntry(player.ReportedTurn).LocalHandshake = handshakeVo;

            var debugVO = PvPDebugVO.CreateDebugVo();
            model.GetEntry(player.ReportedTurn).DebugVos.Add(debugVO);

            // The debug VO is sent before the handshake and is also filed locally under the same
            // turn entry.
            rpcHandler.TransmitDebugVO(debugVO);
            rpcHandler.TransmitHandshake(handshakeVo);

            GlobalContext.GetSignal<ValidateHandshakeSignal>().Dispatch(handshakeVo.Turn);

            if (handshakeVo.Actions.Count > 0)
            {
                GlobalContext.GetService<MatchLogger>().Log("Transmitted handshake for turn {0} with {1} actions", player.ReportedTurn, handshakeVo.Actions.Count);
            }
        }
    }
}
