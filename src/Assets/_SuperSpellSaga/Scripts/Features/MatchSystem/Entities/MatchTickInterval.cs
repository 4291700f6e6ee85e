/*
 * Repeats a signal at a fixed tick interval by scheduling its own Tick callback with
 * MatchTickService. Each Tick dispatches TickSignal and then schedules the next one at the current
 * tick plus TickInterval, so the chain continues until Stop removes the pending callback. The
 * startTick constructor starts at once, with its first tick at startTick; the other constructor
 * waits for Start.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Services;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityUtilities.Communication.Signals.api;
using UnityUtilities.Communication.Signals.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Entities
{
    public class MatchTickInterval : IDisposable
    {
        private readonly Signal tickSignal;

        public MatchTickInterval(ObscuredInt startTick, ObscuredInt tickInterval) : this(tickInterval)
        {
            IsRunning = true;
            NextTick = startTick;
            GlobalContext.GetService<MatchTickService>().ExecuteInTick(NextTick, Tick);
        }

        public MatchTickInterval(ObscuredInt tickInterval)
        {
            TickInterval = tickInterval;
            tickSignal = new Signal();
        }

        public ObscuredBool IsRunning { get; private set; }
        public ObscuredInt TickInterval { get; private set; }
        public ObscuredInt NextTick { get; private set; }

        public ISignal TickSignal => tickSignal;

        public void Start()
        {
            // The guard keeps a second Start from scheduling a second chain of callbacks alongside
            // the first.
            if (!IsRunning)
            {
                IsRunning = true;
                PrepareNextTick();
            }
        }

        public void Stop()
        {
            IsRunning = false;
            // Only the pending callback at NextTick is removed. With the startTick constructor,
            // NextTick holds startTick before the first tick.
            GlobalContext.GetService<MatchTickService>().RemoveCallback(NextTick, Tick);
        }

        public void Dispose()
        {
            Stop();
        }
   
        private void Tick()
        {
            tickSignal.Dispatch();
            PrepareNextTick();
        }

        private void PrepareNextTick()
        {
            // The next tick is measured from the current tick, not from the previous NextTick:
            // CurrentTick 40 and TickInterval 5 give NextTick 45.
            NextTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick + TickInterval;
            GlobalContext.GetService<MatchTickService>().ExecuteInTick(NextTick, Tick);
        }
    }
}
