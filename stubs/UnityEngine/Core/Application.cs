// Stand-in for the Unity engine's Application: facts about the running game. The host may set the
// platform, the version and the reachability; persistentDataPath is a folder under the temp folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string persistentPath;

        public static bool isPlaying => true;

        public static RuntimePlatform platform { get; set; } = DetectPlatform();

        public static string version { get; set; } = "1.0";

        public static int targetFrameRate { get; set; } = -1;

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    persistentPath = Path.Combine(Path.GetTempPath(), "game-standin-data");
                    Directory.CreateDirectory(persistentPath);
                }
                return persistentPath;
            }
        }

        private static RuntimePlatform DetectPlatform()
        {
            switch (Environment.OSVersion.Platform)
            {
                case PlatformID.Win32NT:
                    return RuntimePlatform.WindowsPlayer;
                case PlatformID.MacOSX:
                    return RuntimePlatform.OSXPlayer;
                default:
                    return RuntimePlatform.LinuxPlayer;
            }
        }
    }
}
