/*
 * Debug dialog whose public methods send named cheat commands to the backend and mirror the result
 * in the local profile. Most go through SendCheatRequest, which sends the cheat name, copies the
 * returned user into the shared IGameState profile, dispatches PlayerProfileUpdatedSignal, shows a
 * "Cheat Executed" toast and then runs an optional follow-up such as ReloadMenu. WinMatch and
 * LoseMatch follow the same pattern with a reward result, and WinMatch also dispatches parsed
 * rewards. Request failures go to Failed, which logs, stops the activity indicator and shows
 * "Cheat Failed". A few methods act only locally: screen resolution, a stored key and opening a
 * match setup dialog.
 */
using Assets._SuperSpellSaga.Scripts.Constants;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Buttons;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Matchmaking;
using Assets._SuperSpellSaga.Scripts.Features.SceneManagement.VOs;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.Native;
using Assets._SuperSpellSaga.Scripts.Network;
using Assets._SuperSpellSaga.Scripts.Network.Data;
using Assets._SuperSpellSaga.Scripts.Network.Requests;
using Assets._SuperSpellSaga.Scripts.UISystem.Signals;
using Assets._SuperSpellSaga.Scripts.UISystem.VOs;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityUtilities.Extensions;
using Action = System.Action;

namespace Assets._SuperSpellSaga.Scripts.Cheats
{
    public class CheatDialog : ADialog
    {
        [SerializeField]
        private LabelButton closeButton = null;

        [SerializeField]
        private TMP_InputField widthInput = null;

        [SerializeField]
        private TMP_InputField heightInput = null;

        /// <summary>
        /// Written to only by Failed.
        /// </summary>
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(CheatDialog));

        /// <summary>
        /// int.Parse throws on empty or non-numeric text and on values outside int range, so the
        /// resolution changes only when both fields parse; the third argument requests fullscreen.
        /// </summary>
        public void ApplyResolution()
        {
            int width = int.Parse(widthInput.text.ToString());
            int height = int.Parse(heightInput.text.ToString());

            Screen.SetResolution(width, height, true);
        }

        /// <summary>
        /// Base initialization runs first, then the close button gets a fixed "Done" label and its
        /// click is wired to RequestClose.
        /// </summary>
        protected override void InitializeView()
        {
            base.InitializeView();

            this.closeButton.SetLabel(new FixedLocalizedText("Done"));
            this.closeButton.ClickCallback += this.RequestClose;
        }

        /// <summary>
        /// Loads the menu directly through SceneManager instead of LoadSceneSignal, with no
        /// curtain; passed as the follow-up for cheats such as the package resets and nextArea.
        /// </summary>
        public void ReloadMenu()
        {
            SceneManager.LoadScene(Scenes.Menu.SceneName);
        }

        /// <summary>
        /// Progress is set to int.MaxValue before the request is sent, so the profile reads as
        /// finished at once, and set again when the request completes, followed by the executed
        /// toast. This path attaches no Catch, so Failed is not called from it.
        /// </summary>
        public void FinishTutorial()
        {
            GlobalContext.GetModel<IGameState>().Profile.TutorialProgress.Value = int.MaxValue;
            SetTutorialProgressBackendRequest.SendRequest(int.MaxValue, false).Done(() =>
            {
                Debug.Log("Tutorial finished!");
                GlobalContext.GetModel<IGameState>().Profile.TutorialProgress.Value = int.MaxValue;
                Executed();
            });
        }

        /// <summary>
        /// ReloadMenu runs only on success, after the profile update and toast inside
        /// SendCheatRequest.
        /// </summary>
        public void ResetFreeKeysPackage()
        {
            this.SendCheatRequest("resetFreeKeysPackage", this.ReloadMenu);
        }

        public void ResetFreeSpellbookPackage()
        {
            this.SendCheatRequest("resetFreeSpellbookPackage", this.ReloadMenu);
        }

        /// <summary>
        /// Only the cheat name is sent; no amount is passed, and the new balances come from the
        /// user returned by the backend.
        /// </summary>
        public void SetAllCurrenciesTo50000()
        {
            this.SendCheatRequest("getCurrency");
        }

        public void GetHardCurrency()
        {
            this.SendCheatRequest("getHardCurrency");
        }

        public void UnlockAllCharacters()
        {
            this.SendCheatRequest("unlockHeroes");
        }

        public void UnlockAllSpellsForAllCharacter()
        {
            this.SendCheatRequest("unlockSpells");
        }

        public void GotoNextArea()
        {
            this.SendCheatRequest("nextArea", this.ReloadMenu);
        }

        public void UnlockDevCharacters()
        {
            this.SendCheatRequest("unlockDevHeroes");
        }

        public void GetSpellPointsToActiveHero()
        {
            this.SendCheatRequest("spellPointsForActiveHero");
        }

        public void LevelUpActiveHero()
        {
            this.SendCheatRequest("levelUpActiveHero");
        }

        public void MaxLevelOfActiveHero()
        {
            this.SendCheatRequest("maxLevelOfActiveHero");
        }

        public void UnlockFriendBonusReward()
        {
            this.SendCheatRequest("unlockFriendBonus");
        }

        public void AddFriendBonusScore()
        {
            this.SendCheatRequest("addFriendBonusScore");
        }

        public void ResetWinCountReward()
        {
            this.SendCheatRequest("resetWinCountReward");
        }

        public void FinishWinCountReward()
        {
            this.SendCheatRequest("finishWinCountReward");
        }

        public void GetQuest()
        {
            this.SendCheatRequest("getQuest");
        }

        public void GetInstantReward()
        {
            this.SendCheatRequest("getInstantReward");
        }

        /// <summary>
        /// Removes the stored "user_id" key through NativeService only; no backend request, profile
        /// update or toast follows.
        /// </summary>
        public void DeleteCloudUser()
        {
            GlobalContext.GetService<NativeService>().RemoveStoredKey("user_id");
        }

        public void UnlockBossStage()
        {
            this.SendCheatRequest("unlockBossStage");
        }

        public void CheatAFight()
        {
            // Only opens MatchSetupDialog through the dialog signal; no backend request is made.
            GlobalContext.GetSignal<OpenDialogSignal>().Dispatch<MatchSetupDialog>();
        }

        public void UnlockNextStage()
        {
            this.SendCheatRequest("unlockNextStage");
        }

        /// <summary>
        /// Expects a BackendRewardResult rather than a BackendUser, so it cannot use
        /// SendCheatRequest and repeats its steps by hand, using rewardResult.user for the profile.
        /// </summary>
        public void WinMatch()
        {
            CheatBackendRequest.SendRequest<BackendRewardResult>("winMatch", false).Then((BackendRewardResult rewardResult) =>
            {
                PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
                NetworkParser.UpdateUserProfile(profile, rewardResult.user);
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);

                ToastVO toastVO = new ToastVO("Cheat Executed");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toastVO);
                // Parsing runs after UpdateUserProfile, so the rewards are built against the
                // already updated profile and dispatched as a MATCH_REWARD.
                List<IReward> rewards = NetworkParser.ParseBackendRewardResult(rewardResult, profile);
                Reward reward = new Reward(Meta.Definitions.EConditionType.MATCH_REWARD, rewards);
                GlobalContext.GetSignal<RewardsReceivedSignal>().Dispatch(reward);
            }).Catch((System.Exception ex) =>
            {
                this.Failed(ex);
            });
        }

        /// <summary>
        /// Same flow as WinMatch, but no rewards are parsed or dispatched.
        /// </summary>
        public void LoseMatch()
        {
            CheatBackendRequest.SendRequest<BackendRewardResult>("loseMatch", false).Then((BackendRewardResult rewardResult) =>
            {
                PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
                NetworkParser.UpdateUserProfile(profile, rewardResult.user);
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);

                ToastVO toastVO = new ToastVO("Cheat Executed");
                GlobalContext.GetSignal<ShowToastSignal>().Dispatch(toastVO);
            }).Catch((System.Exception ex) =>
            {
                this.Failed(ex);
            });
        }

        /// <summary>
        /// Shared path for cheats that answer with a BackendUser. finishedCallback is optional and
        /// defaults to null, and it runs last, after the profile signal and toast. An exception
        /// from the request or from this success handler goes to Catch and Failed, and the callback
        /// is skipped.
        /// </summary>
        private void SendCheatRequest(string cheat, Action finishedCallback = null)
        {
            CheatBackendRequest.SendRequest<BackendUser>(cheat, false).Then((BackendUser user) =>
            {
                PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;
                NetworkParser.UpdateUserProfile(profile, user);
                GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().Dispatch(profile);

                this.Executed();

                finishedCallback.TryInvoke();
            }).Catch((System.Exception ex) =>
            {
                this.Failed(ex);
            });
        }

        private void Executed()
        {
            GlobalContext.GetSignal<ShowToastSignal>().Dispatch(new ToastVO("Cheat Executed"));
        }

        /// <summary>
        /// Logs message and stack trace, stops the activity indicator (ignoring the promise it
        /// returns) and shows the failure toast.
        /// </summary>
        private void Failed(System.Exception ex)
        {
            LOGGER.LogError("{0}\n{1}", new object[]
            {
            ex.Message,
            ex.StackTrace
            });
            GlobalContext.GetService<ActivityIndicatorService>().StopIndicator();
            GlobalContext.GetSignal<ShowToastSignal>().Dispatch(new ToastVO("Cheat Failed"));
        }
    }
}
