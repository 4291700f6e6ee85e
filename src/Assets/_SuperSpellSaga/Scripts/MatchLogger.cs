/*
 * Buffers match log messages together with the turn, tick and Unity time at which each was logged,
 * and writes them to the Unity console only when Print is called. Log reads the current turn and
 * tick from IMatchStateModel through GlobalContext. Print formats every buffered entry between two
 * separator lines and then clears the buffer, so each entry is printed once.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Services.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using GameUtilities.Communication.Registries.impl;


namespace Assets._SuperSpellSaga.Scripts
{
    public class MatchLogger : IService
    {
        /// <summary>
        /// Keeps the format string and its arguments apart, so formatting is deferred until Print.
        /// </summary>
        struct Entry
        {
            public int Turn;
            public int Tick;
            public float Time;
            public string Text;
            public object[] Parameters;
        }


        public void Log(string text, params object[] parameters)
        {
            var turn = GlobalContext.GetModel<IMatchStateModel>().CurrentTurn;
            var tick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick;

            logEntries.Add(new Entry() {
                Turn = turn,
                Tick = tick,
                Time = UnityEngine.Time.time,
                Text = text,
                Parameters = parameters,
            });
        }

        public void Print()
        {
            UnityEngine.Debug.Log("[Match Log]----------------------------------");
            foreach (var entry in logEntries)
            {
                // Text is a composite format string whose {0}, {1}… placeholders are filled from
                // Parameters. string.Format throws FormatException if a placeholder index exceeds
                // the number of parameters.
                var messageText = string.Format(entry.Text, entry.Parameters);
                var logText = string.Format("[Turn {0}, Tick {1} ({2})] {3}", entry.Turn, entry.Tick, entry.Time, messageText);
                UnityEngine.Debug.Log(logText);
            }
            UnityEngine.Debug.Log("[Match Log]----------------------------------");

            Clear();
        }

        public void Clear()
        {
            logEntries.Clear();
        }


        /// <summary>
        /// The capacity of 200 only presizes the list; it grows past that as entries are added.
        /// </summary>
        readonly List<Entry> logEntries = new List<Entry>(200);
    }
}
