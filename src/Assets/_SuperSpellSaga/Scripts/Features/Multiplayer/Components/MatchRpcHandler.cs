/*
 * Sends handshake and debug data to the other clients through Photon RPCs on view id 124, and
 * receives them on the other end. Both are sent with OthersBuffered, so clients that join later
 * still receive them. A received handshake is passed on as TurnHandshakeReceivedSignal, while a
 * received debug VO is written straight into HandshakeModel.
 */
using GameUtilities.Communication.Registries.impl;
using Assets._SuperSpellSaga.Scripts.Components.Common.Components;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Components
{
    public class MatchRpcHandler : ARpcHandlerComponent
    {
        public MatchRpcHandler()
        {
        }

        protected override int PhotonViewId
        {
            get { return 124; }
        }

        public void TransmitHandshake(TurnHandshakeVO handshake)
        {
            RPC("TransmitHandshakeRPC", PhotonTargets.OthersBuffered, handshake);
        }

        public void TransmitDebugVO(PvPDebugVO debugVo)
        {
            RPC("TransmitDebugVoRPC", PhotonTargets.OthersBuffered, debugVo);
        }

        [PunRPC]
        private void TransmitHandshakeRPC(TurnHandshakeVO data)
        {
            GlobalContext.GetSignal<TurnHandshakeReceivedSignal>().Dispatch(data);
        }

        [PunRPC]
        private void TransmitDebugVoRPC(PvPDebugVO debugVo)
        {
            var model = GlobalContext.GetModel<HandshakeModel>();
            // The entry is chosen by the receiver's own current turn, not by any turn the sender
            // was on, so a lagging or leading sender's debug VO lands under this client's turn.
            var turn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            var entry = model.GetEntry(turn);
            entry.DebugVos.Add(debugVo);
        }
    }
}
