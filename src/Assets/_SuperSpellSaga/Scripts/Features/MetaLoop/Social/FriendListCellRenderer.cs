/*
 * Renders one row of the friend list: the friend's name, a localized activity line, online or
 * offline styling, and the map progress (area, stage, stage points) derived from the friend's
 * score. The row refreshes itself from three sources: UpdateRenderer called by the list, the
 * friend's observable Score, and the global FriendOnlineStatusChangedSignal, which can also raise
 * toasts. SetCellData moves the Score subscription from the old friend to the new one. Clicks on
 * the row and on its challenge button are not acted on here. They are forwarded through callbacks
 * that the owning list sets, so selection state lives in the cell data and in that owner.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Chat.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.Extensions;
using Assets.Source.Prefabed;
using TMPro;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social
{
    /// <summary>
    /// UpdateData, IsLocalPlayer and the status handler read CellData.Friend directly, so they need
    /// a non-null friend in the cell data.
    /// </summary>
    public class FriendListCellRenderer : ListCellRenderer<FriendListEntryVO>
    {
        #region Serialized Inspector Fields


        /// <summary>
        /// UpdateData sets this with friendNameLocaKey and passes the friend's name as the
        /// argument.
        /// </summary>
        [SerializeField] private LocalizedTextComponent friendNameLocaTxt;

        /// <summary>
        /// Receives the activity text that GetActivityText picks from the friend's online status.
        /// </summary>
        [SerializeField] private LocalizedTextComponent friendActionLocaTxt;

        /// <summary>
        /// UpdateData switches the colours of these two texts between the online and offline colour
        /// pairs.
        /// </summary>
        [SerializeField] private TextMeshProUGUI friendNameTxt;
        [SerializeField] private TextMeshProUGUI friendActionTxt;

        //ProgressPanel-----------------------------------------------------
        [SerializeField] private LocalizedTextComponent friendProgressAreaTxt;
        /// <summary>
        /// Together with the area text above, these show the map progress computed from the
        /// friend's score: area and stage as one-based numbers, and stage points unchanged.
        /// </summary>
        [SerializeField] private LocalizedTextComponent friendProgressStageTxt;
        [SerializeField] private LocalizedTextComponent friendProgressStagePointsTxt;
        /// <summary>
        /// Localization key for the name label; the friend's name is passed as its argument.
        /// </summary>
        [SerializeField] private string friendNameLocaKey;
        [SerializeField] private string friendTagLocaKey;

        /// <summary>
        /// Driven through its IsSelected and IsLocalPlayer bool parameters.
        /// </summary>
        [SerializeField] private Animator animator;

        /// <summary>
        /// A click on this button invokes challengeCallback.
        /// </summary>
        [PrefabLink] [SerializeField] private Button challangeButtonLink;

        /// <summary>
        /// After UpdateData exactly one of each online/offline pair is active.
        /// UserActionShowChallangeButton reads offlineGameObject.activeSelf to refuse selection of
        /// offline friends.
        /// </summary>
        [SerializeField] private GameObject onlineGameObject;
        [SerializeField] private GameObject offlineGameObject;

        [SerializeField] private GameObject onlineBackground;
        [SerializeField] private GameObject offlineBackground;

        /// <summary>
        /// Set by the owning list through the Set...Callback methods and fired by the matching
        /// UserAction methods.
        /// </summary>
        private Action selectCallback;
        private Action deselectCallback;
        private Action challengeCallback;


        /// <summary>
        /// The online pair is used for online friends and for the local player's own row; the
        /// offline pair is used for everyone else.
        /// </summary>
        [SerializeField] private Color onlineNameTextColor;
        [SerializeField] private Color onlineActionTextColor;
        [SerializeField] private Color offlineNameTextColor;
        [SerializeField] private Color offlineActionTextColor;
        #endregion
        /// <summary>
        /// Its active state mirrors selection, because SetSelected sets it, and
        /// UserActionShowChallangeButton reads it to decide between select and deselect.
        /// </summary>
        [SerializeField] private GameObject interactionOverlay;
        /// <summary>
        /// A click on the row goes to UserActionShowChallangeButton, which toggles selection.
        /// </summary>
        [SerializeField] private Button friendButton;
        
        private LocalizedText lastSeenMinutes = new LocalizedText("label_friendInfo_lastSeen_minutes");
        private LocalizedText lastSeenHours = new LocalizedText("label_friendInfo_lastSeen_hours");
        private LocalizedText lastSeenDays = new LocalizedText("label_friendInfo_lastSeen_days");
        private LocalizedText lastSeenYears = new LocalizedText("label_friendInfo_lastSeen_year");
        
        private const int ONE_HOUR_IN_SECONDS = 3600;
        private const int ONE_DAY_IN_SECONDS = 86400;
        private const int ONE_YEAR_IN_SECONDS = 31104000;

        private LocalizedText toastFriendName = new LocalizedText(string.Empty);

        /// <summary>
        /// Subscribes to online status changes for all friends and wires both buttons.
        /// ResetRenderer removes the signal listener again.
        /// </summary>
        public override void InitializeRenderer()
        {
            base.InitializeRenderer();

            //Listen for FriendOnlineStatus changes
            GlobalContext.GetSignal<FriendOnlineStatusChangedSignal>().AddListener(OnFriendOnlineStatusChanged);

            //Button Click listeners
            challangeButtonLink.onClick.AddListener(UserActionChallenge);
            friendButton.onClick.AddListener(UserActionShowChallangeButton);
        }

        private void OnFriendOnlineStatusChanged(FriendOnlineStatusVo onlineStatusVo)
        {
            // Every cell listens to the same global signal, so only events carrying this cell's
            // friend tag are handled.
            if (onlineStatusVo.friendTag.Equals(CellData.Friend.Tag))
            {
                // The row is redrawn on every matching event, but toasts appear only when the
                // status actually changed.
                UpdateData();
                if (onlineStatusVo.oldStatus != onlineStatusVo.status)
                {
                 ShowToasts(onlineStatusVo);
                }
            }
        }
        
        /// <summary>
        /// Both toasts can fire for one change. A friend going from OFFLINE straight to
        /// LOOKING_FOR_FRIENDLYFIGHT with an empty status message gets the online toast and then
        /// the friendly fight toast.
        /// </summary>
        private void ShowToasts(FriendOnlineStatusVo onlineStatusVo)
        {
            //Was 0 is online
            if (onlineStatusVo.oldStatus == ChatModel.PlayerStatus.OFFLINE && onlineStatusVo.status != ChatModel.PlayerStatus.OFFLINE)
            {
                var toastText = new LocalizedText("info_friend_action_online", CellData.Friend.Name);
                ShowStatusChangedToast(toastText);
            }

            if (onlineStatusVo.status == ChatModel.PlayerStatus.LOOKING_FOR_FRIENDLYFIGHT)
            {
                var ownProfileTag = GlobalContext
                    .GetModel<IGameState>().Profile.PublicProfile.Tag;
                
                // An empty status message counts as an open friendly fight, and a message equal to
                // the local player's tag means this player is the one challenged. Any other tag
                // raises no toast.
                if (string.IsNullOrEmpty(onlineStatusVo.statusMessage) || onlineStatusVo.statusMessage.Equals(ownProfileTag))
                {
                    var toastText = new LocalizedText("info_friend_action_friendlyfight", CellData.Friend.Name);
                    ShowStatusChangedToast(toastText);
                }
            }
        }
        
        /// <summary>
        /// Localizes the text immediately and dispatches the resulting string in a ToastVO on the
        /// global ShowToastSignal.
        /// </summary>
        private void ShowStatusChangedToast(LocalizedText text)
        {
            var localizedText = text.Localize();
            var toast = new ToastVO(localizedText);
            GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toast);
        }

        /// <summary>
        /// Redraws the content first and then applies the selection flag, so the overlay and
        /// animator follow CellData.IsSelected whenever the list updates this element.
        /// </summary>
        public override void UpdateRenderer()
        {
            base.UpdateRenderer();
            UpdateData();
            SetSelected(CellData.IsSelected);
        }

        /// <summary>
        /// Undoes the subscriptions made in InitializeRenderer and SetCellData. The null checks let
        /// it run from OnDestroy on a cell that never received data.
        /// </summary>
        public override void ResetRenderer()
        {
            base.ResetRenderer();

            //Stop listening for signal
            GlobalContext.GetSignal<FriendOnlineStatusChangedSignal>().RemoveListener(OnFriendOnlineStatusChanged);

            if (CellData != null && CellData.Friend != null)
            {
                CellData.Friend.Score.Unsubscribe(OnScoreChanged);
            }
        }

        /// <summary>
        /// Skips notifications in which the score value did not change.
        /// </summary>
        private void OnScoreChanged(int oldValue, int newValue)
        {
            if (oldValue != newValue)
            {
                UpdateData();
            }
        }

        /// <summary>
        /// Moves the score subscription from the previous friend to the new one. Without the
        /// unsubscribe first, a reused cell would keep redrawing whenever the old friend's score
        /// changed.
        /// </summary>
        public override void SetCellData(FriendListEntryVO data)
        {
            if (CellData != null && CellData.Friend != null)
            {
                CellData.Friend.Score.Unsubscribe(OnScoreChanged);
            }

            base.SetCellData(data);

            if (CellData != null && CellData.Friend != null)
            {
                CellData.Friend.Score.Subscribe(OnScoreChanged);
            }
        }

        /// <summary>
        /// Drops the global signal listener and the score subscription when the object is
        /// destroyed.
        /// </summary>
        protected virtual void OnDestroy()
        {
            ResetRenderer();
        }

        public void SetDeselectCallback(Action callback)
        {
            deselectCallback = callback;
        }

        public void SetSelectCallback(Action callback)
        {
            selectCallback = callback;
        }

        public void SetChallengeCallback(Action callback)
        {
            challengeCallback = callback;
        }

        public void UserActionSelect()
        {
            selectCallback.TryInvoke();
        }

        public void UserActionChallenge()
        {
            challengeCallback.TryInvoke();
        }

        /// <summary>
        /// Fires deselection only for an entry that is currently selected.
        /// </summary>
        public void UserActionDeselect()
        {
            if(CellData.IsSelected)
                deselectCallback.TryInvoke();
        }

        /// <summary>
        /// Toggles selection on a row click, ignoring the local player's own row and friends shown
        /// as offline. The overlay's active state stands for the current selection.
        /// </summary>
        public void UserActionShowChallangeButton()
        {
            if (IsLocalPlayer())
                return;

            if (offlineGameObject.activeSelf)
                return;

            if (interactionOverlay.activeSelf)
            {
                UserActionDeselect();
            }
            else
            {
                UserActionSelect();
            }
        }

        /// <summary>
        /// Keeps the animator flag and the overlay in step. UpdateRenderer calls this with
        /// CellData.IsSelected.
        /// </summary>
        public void SetSelected(bool isSelected)
        {
            animator.SetBool("IsSelected", isSelected);
            interactionOverlay.SetActive(isSelected);
        }

        public void SetIsLocalPlayer(bool isLocalPlayer)
        {
            animator.SetBool("IsLocalPlayer", isLocalPlayer);
        }

        /// <summary>
        /// Reads the friend's current status from IChatModel instead of from a signal payload, so
        /// every refresh path (list update, score change, status signal) shows the same result.
        /// </summary>
        private void UpdateData()
        {
            var chatModel = GlobalContext.GetModel<IChatModel>();

            var onlineStatusVo = chatModel.GetOnlineStatus(CellData.Friend.Tag);

            friendNameLocaTxt.SetKey(friendNameLocaKey, CellData.Friend.Name);

            friendActionLocaTxt.SetText(GetActivityText(onlineStatusVo, IsLocalPlayer()));

            // The local player's own row is always styled online, whatever the chat model reports
            // for its tag.
            if (IsLocalPlayer())
            {
                onlineGameObject.SetActive(true);
                onlineBackground.SetActive(true);
                offlineGameObject.SetActive(false);
                offlineBackground.SetActive(false);
                friendNameTxt.color = onlineNameTextColor;
                friendActionTxt.color = onlineActionTextColor;
            }
            else if (onlineStatusVo.status != ChatModel.PlayerStatus.OFFLINE)
            {
                onlineGameObject.SetActive(true);
                onlineBackground.SetActive(true);
                offlineGameObject.SetActive(false);
                offlineBackground.SetActive(false);
                friendNameTxt.color = onlineNameTextColor;
                friendActionTxt.color = onlineActionTextColor;
            }
            else
            {
                onlineGameObject.SetActive(false);
                onlineBackground.SetActive(false);
                offlineGameObject.SetActive(true);
                offlineBackground.SetActive(true);
                friendNameTxt.color = offlineNameTextColor;
                friendActionTxt.color = offlineActionTextColor;
            }

            //Animate the isLocalPlayer background
            SetIsLocalPlayer(IsLocalPlayer());


            //Update Map Progress Panel
            var mapProgress =
                GlobalContext.GetService<MapProgressService>().ConvertProgressScore(CellData.Friend.Score.Value);

            // Indices are zero-based and shown one-based: areaIndex 0 and stageIndex 2 display as
            // area 1, stage 3.
            friendProgressAreaTxt.SetText(new LocalizedText((mapProgress.areaIndex + 1).ToString()));
            friendProgressStageTxt.SetText(new LocalizedText((mapProgress.stageIndex + 1).ToString()));
            friendProgressStagePointsTxt.SetText(new LocalizedText(mapProgress.stagePoints.ToString()));
        }

        /// <summary>
        /// Maps the status to a localization key, and the local player always reads as available.
        /// statusMessage is used per status: for LOOKING_FOR_FRIENDLYFIGHT it is compared with the
        /// local player's tag, and for FIGHTING it becomes the label's argument.
        /// </summary>
        private ILocalizedText GetActivityText(FriendOnlineStatusVo friendOnlineStatusVo, bool isLocalPlayer)
        {
            if (isLocalPlayer)
            {
                return new LocalizedText("label_friend_status_available");
            }
            switch (friendOnlineStatusVo.status)
            {
                case ChatModel.PlayerStatus.MENU:
                    return new LocalizedText("label_friend_status_available");
                case ChatModel.PlayerStatus.DECKBUILDING:
                    return new LocalizedText("label_friend_status_deckbuilder");
                case ChatModel.PlayerStatus.LOOKING_FOR_FRIENDLYFIGHT:
                    // An empty message means an open friendly fight, and a message equal to the
                    // own tag means this player is challenged. Any other message falls back to
                    // available.
                    if (string.IsNullOrEmpty(friendOnlineStatusVo.statusMessage))
                    {
                        return new LocalizedText("label_friend_status_friendlyfight");
                    }

                    //is challanged
                    if (IsChallenge(friendOnlineStatusVo))
                    {
                        return new LocalizedText("label_friend_status_challenge");
                    }

                    return new LocalizedText("label_friend_status_available");

                case ChatModel.PlayerStatus.OFFLINE:
                    return new LocalizedText("is offline");
                case ChatModel.PlayerStatus.FIGHTING:
                    if (string.IsNullOrEmpty(friendOnlineStatusVo.statusMessage))
                    {
                        return new LocalizedText("label_friend_status_infight_noname");
                    }
                    return new LocalizedText("label_friend_status_infight_name", friendOnlineStatusVo.statusMessage);
                default:
                    // Any status not listed above shows empty text.
                    return new LocalizedText(string.Empty);
            }
        }

        /// <summary>
        /// Needs a non-null statusMessage; GetActivityText calls it only after the empty check.
        /// </summary>
        private static bool IsChallenge(FriendOnlineStatusVo friendOnlineStatusVo)
        {
            var gameState = GlobalContext.GetModel<IGameState>();
            return friendOnlineStatusVo.statusMessage.Equals(gameState.Profile.PublicProfile.Tag);
        }

        /// <summary>
        /// Compares this cell's friend tag with the local profile's public tag.
        /// </summary>
        private bool IsLocalPlayer()
        {
            var gameState = GlobalContext.GetModel<IGameState>();
            Friend profile = gameState.Profile.PublicProfile;

            var isLocalPlayer = CellData.Friend.Tag.Equals(profile.Tag);
            return isLocalPlayer;
        }
    }
}
