/*
 * Unity yield instruction that keeps a coroutine suspended until the given booking reports its
 * slot as claimed. Unity checks it each frame, and the booking must not be null.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Helpers
{
    public class WaitForGridSlot : CustomYieldInstruction
    {
        private readonly IGridSlotBooking booking;

        public WaitForGridSlot(IGridSlotBooking booking)
        {
            this.booking = booking;
        }

        public override bool keepWaiting
        {
            get { return !booking.IsSlotClaimed; }
        }
    }
}
