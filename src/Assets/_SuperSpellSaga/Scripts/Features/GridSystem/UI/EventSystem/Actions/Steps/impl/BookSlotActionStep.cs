/*
 * Action step that reserves a grid slot for a slot user on the given player's grid before later
 * steps run. Execute asks that player's slot provider, taken from the global GridSlotModel, for a
 * booking at the coordinates. If the slot is not claimed yet, it returns a WaitForGridSlot built
 * on that booking. If it is claimed, it returns null, so nothing is left to wait for.
 * CancelExecution withdraws a booking that is still pending.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.api;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.EventSystem.Actions.Steps.impl
{
    public class BookSlotActionStep : IActionStep
    {
        private readonly SuperSpellPlayer player;
        private readonly GridCoordinateVO coordinates;
        private readonly ISlotUser slotUser;
        private IGridSlotBooking booking;

        public BookSlotActionStep(SuperSpellPlayer player, GridCoordinateVO coordinates,
            ISlotUser slotUser)
        {
            this.player = player;
            this.coordinates = coordinates;
            this.slotUser = slotUser;
        }

        public IEnumerator Execute()
        {
            booking = GlobalContext.GetModel<GridSlotModel>().GetSlotProvider(player).BookSlot(slotUser, coordinates);
            if (!booking.IsSlotClaimed)
            {
                return new WaitForGridSlot(booking);
            }

            // A claimed booking is forgotten here, so a later CancelExecution cannot cancel a slot
            // this step already holds.
            booking = null;
            return null;
        }

        public void CancelExecution()
        {
            if (booking != null)
            {
                booking.CancelBooking();
                booking = null;
            }
        }
    }
}
