/*
 * Base for scene components that perform a single action through Execute.
 */
using UnityEngine;

namespace UnityUtilities.ExecutableAPI
{
    public abstract class AExecutableComponent : MonoBehaviour, IExecutable
    {
        public abstract void Execute();
    }
}
