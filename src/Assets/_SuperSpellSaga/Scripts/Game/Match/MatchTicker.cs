/*
 * Drives the match clock. StartTick registers Tick with the TimerService at MatchTypes.TICK_TIME,
 * and each Tick calls the Tickable action only when every tick condition holds. MatchTypes holds
 * the shared timing constants.
 */
using System.Collections.Generic;
using GameUtilities.Communication.Registries.impl;
using GameUtilities.StateMachines.api;
using Galbezo.Scripts.Logger;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Game.Match
{

    public class MatchTicker
    {

        static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(MatchTicker));
        TimerHandle tickHandle;

        List<IStateCondition> tickConditions;

        public MatchTicker(List<IStateCondition> tickConditions)
        {
            this.tickConditions = tickConditions;
        }

        /// <summary>
        /// Must be set before the first tick; SSHMatch.SetMatchTicker points it at GameTick.
        /// </summary>
        public System.Action Tickable { get; set; }

        public void StartTick()
        {
            LOGGER.LogInfo("Start Ticking!");
            this.tickHandle = GlobalContext.GetService<TimerService>()
                                           .AddTimer(this.Tick, MatchTypes.TICK_TIME, true, -1f, true);
        }

        public void StopTick()
        {
            LOGGER.LogInfo("Stop Ticking!");
            GlobalContext.GetService<TimerService>().RemoveTimer(this.tickHandle);
            this.tickHandle = null;
        }

        protected virtual void Tick()
        {
            foreach (var condition in this.tickConditions)
            {
                // A failing condition skips this tick entirely, and an empty list lets every tick
                // through.
                if (!condition.IsFullfilled())
                {
                    return;
                }
            }
            this.Tickable();
        }
    }

    public static class MatchTypes
    {
		public readonly static CodeStage.AntiCheat.ObscuredTypes.ObscuredString VERSION = "0.3.b";

		public readonly static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TICKS_PER_TURN   = 5;
        public readonly static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LOCKSTEP_TURNS  = 2;

        public readonly static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TURN_TIME   = 0.5f;
        /// <summary>
        /// Static initializers run in declaration order, so TURN_TIME and TICKS_PER_TURN are
        /// already set here: 0.5 / 5 gives a 0.1 s tick.
        /// </summary>
        public readonly static CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TICK_TIME   = TURN_TIME / TICKS_PER_TURN;

    }
}
