using System;
using UnityEngine;

namespace Galbezo.Scripts.Logger.Impl
{
    /// <summary>
    /// Writes the log lines to the engine's log: Debug.Log, Debug.LogWarning and Debug.LogError.
    /// </summary>
    public class UnityLogger : GalbezoLogger
    {
        public UnityLogger(Type type) : base(type)
        {
        }

        protected override void WriteInfo(string line)
        {
            Debug.Log(line);
        }

        protected override void WriteWarning(string line)
        {
            Debug.LogWarning(line);
        }

        protected override void WriteError(string line)
        {
            Debug.LogError(line);
        }
    }
}
