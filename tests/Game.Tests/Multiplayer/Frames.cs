using UnityEngine.StandIn;

namespace Game.Tests.Multiplayer
{
    /// <summary>
    /// Drives the engine stand-in's frames, on which the multiplayer client's answers arrive.
    /// </summary>
    internal static class Frames
    {
        public static void Run(int count)
        {
            for (var i = 0; i < count; i++)
            {
                Host.Step(0.1f);
            }
        }

        /// <summary>
        /// Leaves offline mode or a connection attempt, lets the client's last callbacks arrive, and
        /// clears the scene.
        /// </summary>
        public static void Disconnect()
        {
            PhotonNetwork.Disconnect();
            Run(3);
            Host.Reset();
        }
    }
}
