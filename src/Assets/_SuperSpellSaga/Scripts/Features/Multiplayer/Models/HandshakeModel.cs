/*
 * Keeps one entry per turn, holding the local handshake, the received handshakes and the debug VOs
 * for that turn. GetEntry finds an entry by turn and creates and appends one when it is missing,
 * so callers never get null; DeleteEntry removes every entry for a turn. Lookups are linear scans
 * of the list.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.VOs;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Models
{
    public class HandshakeModel : IModel
    {
        public readonly List<HandshakeEntry> Handshakes = new List<HandshakeEntry>();

        public class HandshakeEntry
        {
            public ObscuredInt Turn;
            public readonly List<TurnHandshakeVO> OtherHandshakes;
            /// <summary>
            /// Stays null until the local client transmits for this turn; validation waits on it.
            /// </summary>
            public TurnHandshakeVO LocalHandshake;
            public readonly List<PvPDebugVO> DebugVos = new List<PvPDebugVO>();

            public HandshakeEntry(ObscuredInt turn)
            {
                Turn = turn;
                OtherHandshakes = new List<TurnHandshakeVO>();
            }
        }

        public HandshakeModel()
        {
        }

        public HandshakeEntry GetEntry(ObscuredInt turn)
        {
            var entry = Handshakes.Find(handshake => handshake.Turn == turn);
            if (entry == null)
            {
                entry = new HandshakeEntry(turn);
                Handshakes.Add(entry);
            }
            return entry;
        }

        public void DeleteEntry(ObscuredInt turn)
        {
            Handshakes.RemoveAll(entry => entry.Turn == turn);
        }
    }
}
