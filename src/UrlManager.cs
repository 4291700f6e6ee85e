/*
 * Handles deep links into the game. Once the player has loaded, Android calls a static
 * launchedByURL method on a native activity class, while iOS needs nothing here. Native code then
 * calls OnOpenUrl with the link. Links with the superspell scheme and the add_friend path have
 * their tag and token parsed and dispatched through AddFriendSignal; anything else is only logged.
 */
using System;
using Galbezo.Scripts.Logger;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.Social.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using GameUtilities.Communication.Registries.impl;

public class UrlManager : MonoBehaviour
{
    private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(UrlManager));

    private void Start()
    {
        // The object is kept across scene loads so that OnOpenUrl remains available after scene
        // changes.
        DontDestroyOnLoad(gameObject);
        // AddListenerOnce means the native call happens only for the first PlayerLoadedSignal.
        GlobalContext.GetSignal<PlayerLoadedSignal>().AddListenerOnce(playerProfile =>
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    using (var jc = new AndroidJavaClass("com.galbezo.superspellsaga.MainActivity"))
                    {
                        jc.CallStatic("launchedByURL");
                        LOGGER.LogInfo("Called native android openURL method");
                    }
                    break;
                case RuntimePlatform.IPhonePlayer:
                    //Do nothing, because it is implemented in native iOS code
                    break;
                default:
                    LOGGER.LogInfo("Unknown plattform " + Application.platform);
                    break;
            }
        });
    }

    //Method which is called from native code
    private void OnOpenUrl(string url)
    {
        LOGGER.LogInfo("Callback from native code with url " + url);
        // new Uri throws UriFormatException for a string it cannot parse as an absolute URI.
        Uri uri = new Uri(url);
        // Uri reports the scheme in lower case, so links written with an upper-case scheme also
        // match.
        if (uri.Scheme.Equals("superspell"))
        {
            string path = uri.AbsolutePath;
            string query = uri.Query;
            path = path.Remove(0, 1);
            switch (path)
            {
                case "add_friend":
                    OnAddFriend(query);
                    break;
                default:
                    LOGGER.LogInfo("Unknown path " + path);
                    break;
            }
        }
        else
        {
            LOGGER.LogInfo("Unknown protocoll " + uri.Scheme);
        }
    }

    //Handling of OnAddFriend url
    private void OnAddFriend(string query)
    {
        LOGGER.LogInfo("OnAddFriend with query " + query);
        // Uri.Query includes the leading ?, which is removed before splitting.
        if (query.StartsWith("?"))
        {
            query = query.Remove(0, 1);
        }
        // Example: tag=abc&token=xyz gives the tag abc and the token xyz.
        string[] parameterStrings = query.Split('&');
        string tag = null;
        string token = null;
        foreach (string para in parameterStrings)
        {
            // This is a prefix match, so a parameter such as tags=x would also set tag.
            // Split('=')[1] takes the text between the first and second =, and a later matching
            // parameter overwrites an earlier one.
            if (para.StartsWith("tag"))
            {
                tag = para.Split('=')[1];
            }
            else if (para.StartsWith("token"))
            {
                token = para.Split('=')[1];
            }
        }

        // Both values are required; otherwise nothing is dispatched and the partial values are
        // only logged.
        if (tag != null && token != null)
        {
            LOGGER.LogInfo("OnAddFriend, tag: {0}, token: {1}", tag, token);
            // The arguments are passed in the order tag, then token.
            GlobalContext.GetSignal<AddFriendSignal>().Dispatch(tag, token);
        }
        else
        {
            LOGGER.LogInfo("Can not parse parameters, tag: {0}, token: {1}", tag, token);
        }
    }
}
