namespace UnityUtilities.Animation.AnimationEvents.Helpers
{
    /// <summary>
    /// A component on an animator's object that is told when a state of that animator is entered
    /// or left.
    /// </summary>
    public interface IAnimationStateEventListener
    {
        void OnStateEventOccured(EAnimatorStateEventTypes stateEventTypes, int stateShortNameHash);
    }
}
