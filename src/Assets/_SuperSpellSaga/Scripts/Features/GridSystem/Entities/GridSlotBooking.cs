/*
 * Represents one user's claim on a grid slot. The booking asks its slot whether it is the slot's
 * current booking, and it routes a release either to freeing the slot or to cancelling the
 * booking.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities
{
    public class GridSlotBooking : IGridSlotBooking
    {
        public readonly ISlotUser User;

        private readonly GridSlot slot;

        public GridSlotBooking(GridSlot slot, ISlotUser user)
        {
            this.slot = slot;
            User = user;
        }

        public ObscuredBool IsSlotClaimed
        {
            // Claimed only while the slot's current booking is this very booking.
            get { return slot.CurrentBooking == this; }
        }

        public void FreeSlot()
        {
            if (IsSlotClaimed)
            {
                slot.FreeSlot(this);
            }
        }

        /// <summary>
        /// A claimed booking frees the slot; an unclaimed one asks the slot to cancel this booking
        /// instead.
        /// </summary>
        public void CancelBooking()
        {
            if (IsSlotClaimed)
            {
                FreeSlot();
            }
            else
            {
                slot.CancelBooking(this);
            }
        }
    }
}
