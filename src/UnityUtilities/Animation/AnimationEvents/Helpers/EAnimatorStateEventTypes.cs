namespace UnityUtilities.Animation.AnimationEvents.Helpers
{
    /// <summary>
    /// Which side of an animator state an event reports: entering it or leaving it.
    /// </summary>
    public enum EAnimatorStateEventTypes
    {
        StateEntered,
        StateLeft
    }
}
