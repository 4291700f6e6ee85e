/*
 * Connects a FriendListWidget to the local player's friends and turns challenges into matchmaking
 * dialogs. RegisterAtWidget gives the widget the current friend list and subscribes to additions
 * and removals on the profile's observable friend list. It also listens for profile updates, each
 * of which rebuilds the whole list. UnregisterFromWidget removes those subscriptions. A challenge
 * from a row opens DefaultMatchmakingDialog with a context for the serialized game mode holding
 * that one friend; the friendly battle action fills the context with all friends.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.Features.Social.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.Controllers;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;


namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    public class FriendListWidgetController : AWidgetController<FriendListWidget>, IDialogEventListener
    {
        /// <summary>
        /// Game mode used for every matchmaking context built here.
        /// </summary>
        [SerializeField]
        private AGameModeDefinition gameMode;

        /// <summary>
        /// Refreshes every row each time the dialog is shown, and does nothing while no widget is
        /// set.
        /// </summary>
        public void OnDialogBecomesVisible()
        {
            if (Widget != null)
            {
                Widget.UpdateList();
            }
        }

        public void OnDialogBecomesInvisible()
        {
        }

        ////////////////////////////////////////////////////////////////
        // Controller Specific Logic
        ////////////////////////////////////////////////////////////////

        protected override void RegisterAtWidget(FriendListWidget widget)
        {
            base.RegisterAtWidget(widget);

            // Subscribing on the profile's friend list lets new friends appear without a full
            // rebuild.
            var friends = GlobalContext.GetModel<IGameState>().Profile.Friends;
            friends.SubscribeOnAdd(OnFriendAdded);
            friends.SubscribeOnRemove(OnFriendRemoved);

            widget.SetFriends(friends);
            widget.SetChallengeCallback(OnChallengeFriend);
            
            // A profile update replaces the list with the friends carried in that update.
            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnLocalPlayerProfileUpdated);
        }

        /// <summary>
        /// Only appends; score order is restored on the next SetFriends.
        /// </summary>
        private void OnFriendAdded(Friend friend)
        {
            if (Widget != null)
            {
                Widget.AddFriends(friend);
            }
        }

        private void OnFriendRemoved(Friend friend)
        {
            
        }

        /// <summary>
        /// Opens the matchmaking dialog for the configured game mode with only the challenged
        /// friend in its context.
        /// </summary>
        private void OnChallengeFriend(Friend friend)
        {
            var challengeContext = new MatchmakingDialogContext(gameMode);
            challengeContext.Friends.Add(friend);

            var signal = GlobalContext.GetSignal<OpenDialogSignal>();
            signal.Dispatch<DefaultMatchmakingDialog>(challengeContext);
        }

        /// <summary>
        /// Removes the subscriptions RegisterAtWidget made, passing the same handler methods so
        /// each removal matches its registration.
        /// </summary>
        protected override void UnregisterFromWidget(FriendListWidget widget)
        {
            base.UnregisterFromWidget(widget);

            GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(OnLocalPlayerProfileUpdated);
            var friends = GlobalContext.GetModel<IGameState>().Profile.Friends;
            friends.UnsubscribeOnAdd(OnFriendAdded);
            friends.UnsubscribeOnRemove(OnFriendRemoved);
        }


        /// <summary>
        /// Rebuilds the list from the profile carried by the signal, not from IGameState.
        /// </summary>
        private void OnLocalPlayerProfileUpdated(Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs.PlayerProfileVO playerProfile)
        {

            Widget.SetFriends(playerProfile.Friends);
        }


        ////////////////////////////////////////////////////////////////
        // User Action Handling
        ////////////////////////////////////////////////////////////////

        public void UserActionAddFriend()
        {
            // Adding a friend goes through the sharing service's invitation instead of adding one
            // directly.
            var sharingService = GlobalContext.GetService<SharingService>();
            sharingService.ShareFriendInvitation();
        }

        /// <summary>
        /// Opens AddFriendDialog with no context.
        /// </summary>
        public void UserActionDebugAddFriendManually ()
        {
            var signal = GlobalContext.GetSignal<OpenDialogSignal>();
            signal.Dispatch<AddFriendDialog>();
        }

        /// <summary>
        /// Unlike OnChallengeFriend, this puts every friend from the profile into the matchmaking
        /// context.
        /// </summary>
        public void UserActionStartFriendlyBattle()
        {
            var challengeContext = new MatchmakingDialogContext(this.gameMode);

            var friends = GlobalContext.GetModel<IGameState>().Profile.Friends;
            foreach (Friend friend in friends.Value)
            {
                challengeContext.Friends.Add(friend);
            }

            var signal = GlobalContext.GetSignal<OpenDialogSignal>();
            signal.Dispatch<DefaultMatchmakingDialog>(challengeContext);
        }
    }
}
