namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.Entities.api
{
    /// <summary>
    /// Something that books grid slots and is told when a booking gets its slot.
    /// </summary>
    public interface ISlotUser
    {
        void OnSlotClaimed(IGridSlotBooking booking);
    }
}
