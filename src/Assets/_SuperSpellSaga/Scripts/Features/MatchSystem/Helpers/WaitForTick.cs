/*
 * Holds a coroutine until the match's CurrentTick reaches an absolute target tick. Unity polls
 * keepWaiting each frame, and a target that is already reached lets the coroutine continue at the
 * first check.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers
{
    public class WaitForTick : CustomYieldInstruction
    {
        private readonly ObscuredInt targetTick;

        public WaitForTick(ObscuredInt targetTick)
        {
            this.targetTick = targetTick;
        }

        public override bool keepWaiting
        {
            get { return GlobalContext.GetModel<IMatchStateModel>().CurrentTick < targetTick; }
        }
    }
}
