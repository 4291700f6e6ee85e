/*
 * Maps grid coordinates to slots and hands out bookings. It looks up the slot for a coordinate
 * with GetOrAdd and lets that slot produce the booking.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using ClassExtensions.Extensions;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities
{
    public class GridSlotProvider
    {
        private readonly IDictionary<GridCoordinateVO, GridSlot> slots;

        public GridSlotProvider()
        {
            // Coordinates are compared with GridCoordinateVO.Comparer, so equal coordinates held
            // in different value objects reach the same slot.
            slots = new Dictionary<GridCoordinateVO, GridSlot>(new GridCoordinateVO.Comparer());
        }

        public IGridSlotBooking BookSlot(ISlotUser user, GridCoordinateVO coordinate)
        {
            GridSlot slot = slots.GetOrAdd(coordinate);
            return slot.Book(user);
        }
    }
}
