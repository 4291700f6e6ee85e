/*
 * Wraps the Facebook Unity SDK for initialization, login, logout and fetching the friend list.
 * Init must run first, because it creates the friend list and waits for the first
 * PlayerLoadedSignal before touching the SDK. Once the SDK is ready and a session exists,
 * PostInitFB publishes the user id on UpdateFacebookIdSignal, logs the token, requests friends and
 * subscribes LoadFriends to ReloadFacebookFriendsSignal. Friend requests go to the Graph API
 * asynchronously, and the parsed list is published through UpdateFacebookFriendsSignal.
 */
namespace Assets._SuperSpellSaga.Scripts {
    using Assets._SuperSpellSaga.Scripts.Facebook;
    using Assets._SuperSpellSaga.Scripts.FlareSDK;
    using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
    using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
    using Assets._SuperSpellSaga.Scripts.Native;
    using Lanralio.Adapters;
    using Lanralio.Adapters.FacebookAdapter;
    using GameUtilities.Communication.Registries.impl;
    using GameUtilities.Communication.Services.api;
    using Galbezo.Scripts.Logger;
    using System.Collections.Generic;
    using UnityEngine;

    public class FacebookService : IService {
        private static readonly IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(FacebookService));

        /// <summary>
        /// Created in Init and appended to on every friends response. This same list instance is
        /// what UpdateFacebookFriendsSignal carries.
        /// </summary>
        private List<FacebookFriend> friends;

        public bool IsLoggedIn { get { return global::Facebook.Unity.FB.IsLoggedIn; } }
        private global::Facebook.Unity.AccessToken CurrentAccessToken { get { return global::Facebook.Unity.AccessToken.CurrentAccessToken; } }

        public void Init() {
            friends = new List<FacebookFriend>();
            // When Profile is loaded, then init FB SDK
            GlobalContext.GetSignal<PlayerLoadedSignal>().AddListenerOnce((playerProfile) => {
                if (!global::Facebook.Unity.FB.IsInitialized) {
                    LOGGER.LogInfo("Using Flare SDK to initializing Facebook!");
                    GlobalContext.GetService<FlareSDKService>().InitFacebook(OnFacebookInitialized);
                }
                else {
                    global::Facebook.Unity.FB.ActivateApp();
                    PostInitFB();
                }
            });
        }

        public void Login() {
            LOGGER.LogInfo("Requesting Login with FB!");
            // Asks for read permissions on the profile, email and friend list. The answer arrives
            // asynchronously in OnLoginResult.
            List<string> permissions = new List<string> { "public_profile", "email", "user_friends" };
            global::Facebook.Unity.FB.LogInWithReadPermissions(permissions, OnLoginResult);
        }

        public void Logout() {
            LOGGER.LogInfo("Requesting Logout from FB!");
            global::Facebook.Unity.FB.LogOut();
            // Unsubscribes LoadFriends so that ReloadFacebookFriendsSignal no longer triggers
            // Graph requests.
            GlobalContext.GetSignal<ReloadFacebookFriendsSignal>().RemoveListener(LoadFriends);
        }

        private void PostInitFB() {
            if (global::Facebook.Unity.FB.IsLoggedIn) {
                LOGGER.LogInfo("User is logged in into FB!");
                GlobalContext.GetSignal<UpdateFacebookIdSignal>().Dispatch(CurrentAccessToken.UserId);
                PrintPermissionsAndExpirationTime();
                LoadFriends();
                // LoadFriends runs once right away and then again on every
                // ReloadFacebookFriendsSignal dispatch.
                GlobalContext.GetSignal<ReloadFacebookFriendsSignal>().AddListener(LoadFriends);
            }
            else {
                LOGGER.LogInfo("User is not logged into FB... maybe they will decide to do it!");
            }
        }

        private void LoadFriends() {
            LOGGER.LogInfo("Requesting Friend!");
            // The Graph call is asynchronous; results, errors and cancellations all arrive in
            // OnLoadedFriends.
            global::Facebook.Unity.FB.API("/me/friends", global::Facebook.Unity.HttpMethod.GET, OnLoadedFriends);
        }

        private void OnLoadedFriends(global::Facebook.Unity.IGraphResult result) {
            // A cancelled result, an error string or a missing data list each end the method with
            // a warning and no signal.
            if (result.Cancelled) {
                LOGGER.LogWarning("FB LoadFriends got cancelled, error: {0}", result.Error);
                return;
            }

            // Handle errors
            if (!string.IsNullOrEmpty(result.Error)) {
                LOGGER.LogWarning("FB LoadFriends got an error, error: {0}", result.Error);
                return;
            }

            // The code expects the friends under the data key, as a list of dictionaries holding
            // id and name entries.
            List<object> dataList = result.ResultDictionary["data"] as List<object>;
            if (dataList == null) {
                LOGGER.LogWarning("dataList is null!");
                return;
            }

            LOGGER.LogInfo("Found {0} Friends!", dataList.Count);

            foreach (object data in dataList) {
                var dataDictionary = data as Dictionary<string, object>;
                // Entries that are not dictionaries are skipped. Each remaining entry becomes a
                // FacebookFriend, with Id or Name null when that value is not a string.
                if (dataDictionary == null) {
                    LOGGER.LogWarning("friendEntry is null!");
                    continue;
                }

                FacebookFriend friend = new FacebookFriend() {
                    Id = dataDictionary["id"] as string,
                    Name = dataDictionary["name"] as string
                };

                friends.Add(friend);
                LOGGER.LogDebug("New Friend: {0}", friend);
            }
            // Dispatched even when dataList was empty.
            GlobalContext.GetSignal<UpdateFacebookFriendsSignal>().Dispatch(friends);
        }

        private void PrintPermissionsAndExpirationTime() {
            string permissionList = string.Empty;
            // Each permission is wrapped in brackets and concatenated; for example, two
            // permissions give [public_profile][email].
            foreach (string permission in CurrentAccessToken.Permissions) {
                permissionList += string.Format("[{0}]", permission);
            }
            LOGGER.LogInfo("Facebook:\nUserId: {0}\nExpiration: {1}\nPermissions:{2}", CurrentAccessToken.UserId, CurrentAccessToken.ExpirationTime, permissionList);
        }

        private void PrintFriends() {

        }

        private void OnLoginResult(global::Facebook.Unity.ILoginResult result) {
            if (result.Cancelled) {
                LOGGER.LogInfo("User cancelled login");
                return;
            }

            // Logged into Facebook
            if (global::Facebook.Unity.FB.IsLoggedIn) {
                // On success it logs the token, requests friends and publishes the user id through
                // UpdateFacebookIdSignal.
                LOGGER.LogInfo("User is logged in into FB!");
                PrintPermissionsAndExpirationTime();
                LoadFriends();
                GlobalContext.GetSignal<UpdateFacebookIdSignal>().Dispatch(global::Facebook.Unity.AccessToken.CurrentAccessToken.UserId);
            }
            else {
                LOGGER.LogWarning("Facebook login failed! Error: {0}", result.Error);
            }
        }

        private void OnFacebookInitialized() {
            // Callback for the Flare SDK initialization. ActivateApp and PostInitFB run only if
            // the SDK reports itself initialized.
            if (global::Facebook.Unity.FB.IsInitialized) {
                global::Facebook.Unity.FB.ActivateApp();
                PostInitFB();
            }
            else {
                LOGGER.LogWarning("Failed to Initialize the Facebook SDK");
            }
        }

        private void OnHideUnity(bool isGameShown) {

        }
    }
}
