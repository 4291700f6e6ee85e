namespace UnityUtilities.ExecutableAPI
{
    /// <summary>
    /// Something that can be run with no arguments.
    /// </summary>
    public interface IExecutable
    {
        void Execute();
    }
}
