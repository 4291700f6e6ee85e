/*
 * Runs the matchmaking wait screen. On open it shows a random hint, plays a start sound and a
 * repeating circle sound, and starts matchmaking through the friend controller if the context
 * lists friends, otherwise through the arena controller. The player can abort once through the
 * cancel panel, which sets the online status back to menu and closes the dialog. When
 * BeforeLoadingMatchSceneSignal fires, the dialog plays its close animation, stops the circle
 * sound loop and plays an end sound. Without a context, the default mode from the inspector and
 * arena matchmaking are used.
 */
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Multiplayer.Matchmaking.Components;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes.api;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Components.Matchmaking.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using System.Collections.Generic;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;
using UnityEngine.UI;
using Assets.GameToolBox.GameUtilities.Pooling.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking
{
    public class DefaultMatchmakingDialog : ADialog
    {
        #region Inspector Variables

        [SerializeField]
        string[] hintLocaKeys = null;

        [SerializeField]
        private ArenaMatchmakingController arenaMatchmakingController;

        [SerializeField]
        private FriendMatchmakingController friendMatchmakingController;

        [SerializeField]
        private AGameModeDefinition defaultGameMode;

        [SerializeField]
        private Animator animator;

        [SerializeField]
        private AAudioProvider circleAudioProvider;

        /// <summary>
        /// Handle of the pending timer that replays the circle sound. It is replaced each time the
        /// sound plays again.
        /// </summary>
        private TimerHandle circleHandle;
        private AudioPlayerHandle circleAudioPlayerHandle;

        [SerializeField]
        private AAudioProvider startAudioProvider;

        [SerializeField]
        private AAudioProvider endAudioProvider;

        [SerializeField]
        private RectTransform cancelMatchmakingPanel;

        [SerializeField]
        private LocalizedTextComponent hintTxt;

        #endregion

        public void Awake()
        {
            // Both controllers start hidden. OnOpen activates one of them, and UserActionAbort
            // checks which one is active to choose the abort path.
            friendMatchmakingController.gameObject.SetActive(false);
            arenaMatchmakingController.gameObject.SetActive(false);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            this.SetRandomHint();

            // Handles left from an earlier opening are cleared before new ones are created.
            this.circleAudioPlayerHandle = null;
            this.circleHandle = null;

            GlobalContext.GetSignal<BeforeLoadingMatchSceneSignal>().AddListener(OnBeforeLoadingGameScene);

            this.cancelMatchmakingPanel.gameObject.SetActive(true);

            this.animator.SetTrigger("StartMatchmaking");

            if (this.startAudioProvider != null)
            {
                GlobalContext.GetService<AudioPlayerService>().PlaySound(this.startAudioProvider.GetAudioClip(), false);
            }
            this.PlayCircleAudio();

            MatchmakingDialogContext context = this.GetContext<MatchmakingDialogContext>();
            IGameMode gameMode = this.defaultGameMode;
            List<Friend> friends = new List<Friend>();
            // A null context keeps the default game mode and an empty friend list, which selects
            // arena matchmaking.
            if (context != null)
            {
                gameMode = context.GameMode;
                friends.AddRange(context.Friends);
            }
            bool success;
            if (friends.Count > 0)
            {
                this.friendMatchmakingController.gameObject.SetActive(true);
                this.arenaMatchmakingController.gameObject.SetActive(false);
                this.friendMatchmakingController.Configure(friends);
                success = this.friendMatchmakingController.StartMatchmaking(gameMode);
            }
            else
            {
                this.friendMatchmakingController.gameObject.SetActive(false);
                this.arenaMatchmakingController.gameObject.SetActive(true);
                success = this.arenaMatchmakingController.StartMatchmaking(gameMode);
            }
            // If the controller does not start matchmaking, the dialog closes right away.
            if (!success)
            {
                this.RequestClose();
            }
        }

        private void SetRandomHint()
        {
            if (this.hintLocaKeys.Length > 0)
            {
              // The int overload of Random.Range excludes its maximum, so the index stays valid,
              // e.g. 3 keys give 0 to 2.
              this.hintTxt.SetText(new LocalizedText(this.hintLocaKeys[Random.Range(0, this.hintLocaKeys.Length)]));
            }
        }

        public void UserActionAbort()
        {
            // The first abort hides the cancel panel, so later calls return here and the abort
            // runs at most once per opening.
            if (!this.cancelMatchmakingPanel.gameObject.activeInHierarchy)
            {
                return;
            }

            this.cancelMatchmakingPanel.gameObject.SetActive(false);

            if (this.friendMatchmakingController.gameObject.activeSelf)
            {
                this.friendMatchmakingController.DoAbortMatchmaking(OnMatchmakingAborted);
            }
            else if (this.arenaMatchmakingController.gameObject.activeSelf)
            {
                this.arenaMatchmakingController.DoAbortMatchmaking(OnMatchmakingAborted);
            }
        }

        private void OnMatchmakingAborted()
        {
            // The status goes back to MENU only after the controller reports the abort as done,
            // and then the dialog closes.
            GlobalContext.GetSignal<ChangeClientOnlineStatusSignal>().Dispatch(ChatModel.PlayerStatus.MENU, null);
            this.RequestClose();
        }

        protected override void OnClose()
        {
            base.OnClose();
            this.StopCircleAudio();

            GlobalContext.GetSignal<BeforeLoadingMatchSceneSignal>().RemoveListener(OnBeforeLoadingGameScene);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Removed again here for the case where the dialog is destroyed without going through
            // OnClose.
            GlobalContext.GetSignal<BeforeLoadingMatchSceneSignal>().RemoveListener(OnBeforeLoadingGameScene);
        }

        private void OnBeforeLoadingGameScene()
        {
            this.animator.SetTrigger("Close");
            // Stops the circle sound loop so it does not play again during the close.
            GlobalContext.GetService<TimerService>().RemoveTimer(this.circleHandle);

            if (this.endAudioProvider == null)
            {
                return;
            }
            GlobalContext.GetService<AudioPlayerService>().PlaySound(this.endAudioProvider.GetAudioClip(), false);
        }

        private void PlayCircleAudio()
        {
            if (this.circleAudioProvider == null)
            {
                return;
            }
            this.circleAudioPlayerHandle = GlobalContext.GetService<AudioPlayerService>().PlaySound(this.circleAudioProvider.GetAudioClip(), false);
            // The method schedules itself again after 1.5 seconds, so the sound repeats until the
            // timer is removed.
            this.circleHandle = GlobalContext.GetService<TimerService>().AddTimer(PlayCircleAudio, 1.5f);
        }

        private void StopCircleAudio()
        {
            if (this.circleHandle != null)
            {
                GlobalContext.GetService<TimerService>().RemoveTimer(this.circleHandle);
            }
        }
    }

    public class MatchmakingDialogContext : IDialogContext
    {
        public IGameMode GameMode;
        /// <summary>
        /// Defaults to an empty list, so a context created without friends leads to arena
        /// matchmaking.
        /// </summary>
        public List<Friend> Friends = new List<Friend>();

        public MatchmakingDialogContext(IGameMode gameMode)
        {
            this.GameMode = gameMode;
        }
    }
}
