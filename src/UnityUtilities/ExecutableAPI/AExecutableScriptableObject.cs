/*
 * Base for asset-based objects that perform a single action through Execute.
 */
using UnityEngine;

namespace UnityUtilities.ExecutableAPI
{
    public abstract class AExecutableScriptableObject : ScriptableObject, IExecutable
    {
        public abstract void Execute();
    }
}
