// Stand-in for the Unity engine's SystemInfo: the device id, made from this machine's name and user
// so that it stays the same between runs.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string deviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    using (var sha = SHA1.Create())
                    {
                        var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                        deviceId = BitConverter.ToString(hash).Replace("-", string.Empty).ToLowerInvariant();
                    }
                }
                return deviceId;
            }
        }
    }
}
