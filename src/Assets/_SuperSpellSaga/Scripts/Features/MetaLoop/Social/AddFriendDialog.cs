/*
 * Dialog for adding a friend: on open it shows the player's own tag from the public profile, or a
 * notice if the profile has not arrived. The add action dispatches the typed tag with the name
 * "undefined" through AddFriendSignal.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Social.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    public class AddFriendDialog : ADialog
    {
        [SerializeField]
        private TMP_InputField friendTagInput;
        [SerializeField]
        private TMP_Text playerTagText;

        protected override void OnOpen()
        {
            // The public profile can be null before the server sends it, so both cases set a
            // message.
            if (GlobalContext.GetModel<IGameState>().Profile.PublicProfile != null)
            {
                playerTagText.text = "Your Tag: #" + GlobalContext.GetModel<IGameState>().Profile.PublicProfile.Tag;
            }
            else
            {
                playerTagText.text = "No public profile received";
            }
        }

        public void UserActionAddFriend()
        {
            // The tag is sent exactly as typed, with no trimming or checks here.
            string tag = friendTagInput.text;
            string name = "undefined";
            GlobalContext.GetSignal<AddFriendSignal>().Dispatch(tag, name);
        }
    }
}
