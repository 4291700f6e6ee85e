// Stand-in for the adapter layer's Facebook start-up: starts the Facebook SDK stand-in, which
// reports its completion on a later frame (sign-in itself stays unavailable).
namespace Lanralio.Adapters.FacebookAdapter
{
    using System;
    using Facebook.Unity;

    public static class FacebookInitializer
    {
        public static void Initialize(Action onInitComplete)
        {
            FB.Init(onInitComplete);
        }
    }
}
