namespace GameUtilities.StateMachines.Enums
{
    /// <summary>
    /// Whether a state machine is running.
    /// </summary>
    public enum EStateMachineStates
    {
        Stopped,
        Running
    }
}
