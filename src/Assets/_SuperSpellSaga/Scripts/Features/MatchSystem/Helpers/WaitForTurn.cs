/*
 * Holds a coroutine until the match's CurrentTurn reaches an absolute turn number. It is polled
 * each frame like the tick waits, and a turn that is already reached releases it at the first
 * check.
 */
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Models.api;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.Helpers
{
    public class WaitForTurn : CustomYieldInstruction
    {
        private readonly ObscuredInt targetTurn;

        public WaitForTurn(ObscuredInt targetTurn)
        {
            this.targetTurn = targetTurn;
        }

        public override bool keepWaiting
        {
            get { return GlobalContext.GetModel<IMatchStateModel>().CurrentTurn < targetTurn; }
        }
    }
}
