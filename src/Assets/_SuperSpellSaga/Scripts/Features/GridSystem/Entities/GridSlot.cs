/*
 * Grants one slot to a single booking at a time and queues later requests in arrival order. Book
 * creates the booking, FreeSlot hands ownership to the oldest waiting booking, and CancelBooking
 * drops a waiting one.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api;
using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities
{
    public class GridSlot
    {
        private readonly List<GridSlotBooking> bookingQueue;

        public GridSlot()
        {
            bookingQueue = new List<GridSlotBooking>();
        }

        public GridSlotBooking CurrentBooking { get; private set; }

        public ObscuredBool IsFree
        {
            get { return CurrentBooking == null; }
        }

        /// <summary>
        /// When free, the booking takes the slot at once and its user is told through
        /// OnSlotClaimed. Otherwise it waits, and its user hears nothing until FreeSlot promotes
        /// it. The booking is returned either way.
        /// </summary>
        public IGridSlotBooking Book(ISlotUser user)
        {
            var booking = new GridSlotBooking(this, user);
            if (IsFree)
            {
                CurrentBooking = booking;
                CurrentBooking.User.OnSlotClaimed(booking);
            }
            else
            {
                bookingQueue.Add(booking);
            }

            return booking;
        }

        /// <summary>
        /// Only the current owner may release the slot. For example, with A owning and B then C
        /// queued, freeing A gives the slot to B, calls B's OnSlotClaimed and leaves C waiting.
        /// </summary>
        public void FreeSlot(GridSlotBooking booking)
        {
            if (booking != CurrentBooking)
            {
                throw new Exception("[GridSlot] Booking that does not own the slot tried to free it!");
            }

            if (bookingQueue.Count > 0)
            {
                var newBooking = bookingQueue[0];
                bookingQueue.RemoveAt(0);
                CurrentBooking = newBooking;
                CurrentBooking.User.OnSlotClaimed(newBooking);
            }
            else
            {
                CurrentBooking = null;
            }
        }

        /// <summary>
        /// Only affects queued bookings. The current owner gives up the slot through FreeSlot
        /// instead.
        /// </summary>
        public void CancelBooking(GridSlotBooking booking)
        {
            bookingQueue.Remove(booking);
        }
    }
}
