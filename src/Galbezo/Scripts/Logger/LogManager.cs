using System;
using Galbezo.Scripts.Logger.Impl;

namespace Galbezo.Scripts.Logger
{
    /// <summary>
    /// Hands out the logger of a class; its lines go to the engine's log.
    /// </summary>
    public static class LogManager
    {
        public static IGalbezoLogger GetLogger(Type type)
        {
            return new UnityLogger(type);
        }
    }
}
