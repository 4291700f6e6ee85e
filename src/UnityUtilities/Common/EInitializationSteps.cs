namespace UnityUtilities.Common
{
    /// <summary>
    /// The lifecycle message at which a component does its setup.
    /// </summary>
    public enum EInitializationSteps
    {
        Awake,
        Start
    }
}
