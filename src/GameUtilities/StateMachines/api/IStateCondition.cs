namespace GameUtilities.StateMachines.api
{
    /// <summary>
    /// A condition of a conditional state transition.
    /// </summary>
    public interface IStateCondition
    {
        bool IsFullfilled();
    }
}
