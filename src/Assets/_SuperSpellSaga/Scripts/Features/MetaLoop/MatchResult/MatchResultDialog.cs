/*
 * Shows the end-of-match result by creating one of three result widget prefabs under the container
 * and giving it the match data from the dialog context. For a victory it also gives the widget a
 * reward, either one already in the context or one that arrives later through
 * RewardsReceivedSignal. When the widget raises OnFinished, the dialog picks the next scene: an
 * unfinished tutorial reloads the game scene, and everything else goes back to the menu. The
 * reward listener is removed when the reward arrives, on close and on view destruction.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration;
using Assets._SuperSpellSaga.Scripts.Features.MatchConfiguration.GameModes;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.Signals;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.View;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
    public class MatchResultDialog : ADialog
    {

        #region Inspector Variables

        [SerializeField]
        Transform resultWidgetContainer;

        [SerializeField]
        MatchResultWidget victoryWidget;

        [SerializeField]
        MatchResultWidget drawWidget;

        [SerializeField]
        MatchResultWidget defeatWidget;

        #endregion

        /// <summary>
        /// Created in OnOpen, filled by OnRewardReceived when the reward comes later, and destroyed
        /// in OnClose.
        /// </summary>
        MatchResultWidget resultWidget;

        protected override void DestroyView()
        {
            base.DestroyView();
            // Also removed here for the case where the view is destroyed while it is still waiting
            // for a reward.
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(this.OnRewardReceived);
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            MatchResultDialogContext context = this.GetContext<MatchResultDialogContext>();
            var character = GlobalContext.GetModel<Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models.IGameState>().Profile.ActiveCharacter;

            // instantiate the correct result dialog and copy the data
            if (context.MatchResult == EMatchResults.Victory)
            {
                this.resultWidget = GameObject.Instantiate<MatchResultWidget>(this.victoryWidget, this.resultWidgetContainer, false);
                this.resultWidget.Initialize();
                this.resultWidget.SetMatchData(context.GameMode, character);

                // A reward already known at open is applied at once. Otherwise a mode that grants
                // rewards waits for the signal, and a mode without rewards never sets one.
                if (context.MatchReward != null)
                {
                    this.resultWidget.SetReward(context.MatchReward);
                }
                else if (context.GameMode.WithRewards)
                {
                    GlobalContext.GetSignal<RewardsReceivedSignal>().AddListenerOnce(this.OnRewardReceived);
                }
            }
            else
            {
                // Any result other than Victory or Defeat uses the draw widget. Defeat and draw
                // widgets get match data but never a reward.
                this.resultWidget = GameObject.Instantiate<MatchResultWidget>(context.MatchResult == EMatchResults.Defeat ? this.defeatWidget : this.drawWidget, this.resultWidgetContainer, false);
                this.resultWidget.Initialize();
                this.resultWidget.SetMatchData(context.GameMode, character);
            }

            // The handler is attached before ShowResult so the widget can finish at any point of
            // its display.
            this.resultWidget.OnFinished += this.OnResultFinished;
            this.resultWidget.ShowResult();
        }

        protected override void OnClose()
        {
            base.OnClose();

            if (this.resultWidget != null)
            {
                GameObject.Destroy(resultWidget.gameObject);
            }
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(this.OnRewardReceived);
        }

        private void OnResultFinished()
        {
            // The tutorial check reads the current game mode from the match configuration model,
            // not from the dialog context.
            TutorialGameModeDefinition tut = GlobalContext.GetModel<IMatchConfigurationModel>().GameMode as TutorialGameModeDefinition;
            if(tut != null)
            {
                // A finished tutorial sends a progress request and then falls through to the menu
                // load. An unfinished one restarts the game scene without a curtain and returns
                // early.
                if(tut.HasFinishedTutorial)
                {
                    SetTutorialProgressBackendRequest.SendRequest(0, false);
                }
                else
                {
                    StartScene(Scenes.Game, false);
                    return;
                }
            }
            StartScene(Scenes.Menu, true);
        }

        private static void StartScene(Scenes.SceneEntry sceneEntry, bool showCurtain)
        {
            LoadSceneVO sceneVO = new LoadSceneVO(sceneEntry);
            sceneVO.ShowCurtain = showCurtain;
            // Loading is synchronous, and the scene becomes active as soon as it is loaded.
            sceneVO.AsyncLoading = false;
            sceneVO.ActivateImmediately = true;
            GlobalContext.GetSignal<LoadSceneSignal>().Dispatch(sceneVO);
        }

        private void OnRewardReceived(Reward reward)
        {
            // The listener is removed first, so this method applies a received reward to the
            // widget only once.
            GlobalContext.GetSignal<RewardsReceivedSignal>().RemoveListener(OnRewardReceived);
            this.resultWidget.SetReward(reward);
        }
    }
}
