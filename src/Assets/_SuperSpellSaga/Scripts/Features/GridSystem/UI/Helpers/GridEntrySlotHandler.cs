/*
 * Keeps at most one grid slot booking. Claiming a new slot frees the previous one first, and
 * FreeSlot releases the current booking and forgets it, so a second call does nothing.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Helpers
{
    public class GridEntrySlotHandler : MonoBehaviour, ISlotUser
    {
        private IGridSlotBooking gridSlotBooking;

        public void FreeSlot()
        {
            if (gridSlotBooking != null)
            {
                gridSlotBooking.FreeSlot();
                gridSlotBooking = null;
            }
        }

        void ISlotUser.OnSlotClaimed(IGridSlotBooking booking)
        {
            FreeSlot();
            gridSlotBooking = booking;
        }
    }
}
