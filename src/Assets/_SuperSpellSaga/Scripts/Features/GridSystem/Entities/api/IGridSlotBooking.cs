using CodeStage.AntiCheat.ObscuredTypes;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api
{
    /// <summary>
    /// A claim on a grid slot: either holding the slot or waiting in its queue.
    /// </summary>
    public interface IGridSlotBooking
    {
        /// <summary>
        /// Whether this booking currently holds its slot.
        /// </summary>
        ObscuredBool IsSlotClaimed { get; }

        /// <summary>
        /// Releases the slot if this booking holds it.
        /// </summary>
        void FreeSlot();

        /// <summary>
        /// Releases the slot if held, otherwise leaves the slot's queue.
        /// </summary>
        void CancelBooking();
    }
}
