namespace Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem
{
    /// <summary>
    /// Marks a state object that the runtime state model keeps, one per type, while the game runs.
    /// </summary>
    public interface IRuntimeState
    {
    }
}
