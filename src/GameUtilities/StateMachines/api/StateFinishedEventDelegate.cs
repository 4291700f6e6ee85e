namespace GameUtilities.StateMachines.api
{
    /// <summary>
    /// Raised by a state when it has finished.
    /// </summary>
    public delegate void StateFinishedEventDelegate();
}
