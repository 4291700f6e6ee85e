/*
 * Holds a coroutine for a number of ticks counted from construction. For example, CurrentTick 100
 * and waitTicks 20 give a target of 120, and keepWaiting turns false once CurrentTick reaches it.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers
{
    public class WaitForTicks : CustomYieldInstruction
	{
		private readonly ObscuredInt targetTick;

		public WaitForTicks(ObscuredInt waitTicks)
		{
			targetTick = GlobalContext.GetModel<IMatchStateModel>().CurrentTick + waitTicks;
		}

		public override bool keepWaiting { get { return GlobalContext.GetModel<IMatchStateModel>().CurrentTick < targetTick; } }
    }
}
