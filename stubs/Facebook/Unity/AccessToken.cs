// Stand-in for the Facebook SDK's access token: no one is ever logged in, so CurrentAccessToken
// stays null.
namespace Facebook.Unity
{
    using System;
    using System.Collections.Generic;

    public sealed class AccessToken
    {
        private AccessToken()
        {
        }

        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }

        public DateTime ExpirationTime { get; }
    }
}
