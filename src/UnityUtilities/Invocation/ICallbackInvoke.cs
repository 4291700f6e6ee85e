using System.Collections;

namespace UnityUtilities.Invocation
{
    /// <summary>
    /// A callback invocation that runs as a coroutine.
    /// </summary>
    public interface ICallbackInvoke
    {
        IEnumerator Execute();
    }
}
