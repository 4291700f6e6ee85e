// Stand-in for the Facebook SDK's FB entry point: sign-in is not available in this build. The SDK
// starts (IsInitialized turns true a frame after Init), but no one is ever logged in: a login or a
// graph call answers on a later frame with an error result.
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;

    public static class FB
    {
        private const string NotAvailable = "Facebook sign-in is not available in this build.";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return false; }
        }

        /// <summary>
        /// Starts the SDK; onInitComplete runs on a later frame, once IsInitialized is true.
        /// Called by the Flare SDK stand-in's Facebook adapter.
        /// </summary>
        internal static void Init(Action onInitComplete)
        {
            UnityEngine.StandIn.Host.RunNextFrame(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            Answer(callback, new ErrorResult(NotAvailable));
        }

        public static void LogOut()
        {
        }

        public static void API(string query, HttpMethod method, Action<IGraphResult> callback)
        {
            Answer(callback, new ErrorResult("Not logged in: " + NotAvailable));
        }

        private static void Answer<T>(Action<T> callback, T result)
        {
            if (callback != null)
            {
                UnityEngine.StandIn.Host.RunNextFrame(() => callback(result));
            }
        }
    }
}
