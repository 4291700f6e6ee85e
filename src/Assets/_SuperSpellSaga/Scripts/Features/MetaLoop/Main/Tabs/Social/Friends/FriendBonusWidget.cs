/*
 * Shows the local player's friend bonus: progress between the friend-bonus reward tiers of the
 * current map area, the name of the tier reached, and a countdown until the bonus can be
 * collected. Once a profile exists, OnPlayerProfileUpdated subscribes to the profile's
 * FriendBonusScore and FriendBonusTimeLeft values and starts a TimerService callback. It calls
 * CleanupHandler first, so repeated profile updates do not stack handlers or timers. The countdown
 * lives in timeLeftSeconds, which the model sets and each timer tick lowers by one. Button presses
 * either dispatch the collect signal or toggle an info popup.
 */
using System;
using System.Collections.Generic;
using Assets.Source.Prefabed;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Signals;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Services;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Social;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Social.Signals;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities;
using UnityUtilities.Animation;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Social.Friends
{
	public class FriendBonusWidget : AWidget
	{
		#region Editor Parameters

		[SerializeField]
		private ObscuredInt maxLevel;

		[SerializeField]
		private RectTransform rewardLockedPanel;

		[SerializeField]
		private TextMeshProUGUI timerTxt;

		[SerializeField]
		private RectTransform levelupProgressPanel;

		[SerializeField]
		private ProgressBar levelupProgressSlider;

		[SerializeField]
		private TextMeshProUGUI levelupProgressTxt;

		[SerializeField]
		private TextMeshProUGUI rewardLevelInfoTxt;

		[SerializeField]
		private RectTransform collectRewardPanel;

		[SerializeField]
		private PopupWidgetVisualizer infoVisualizer;

		[SerializeField]
		private Button collectButton;

		[PrefabLink]
		[SerializeField]
		private Button infoButton;

		#endregion

		#region Fields

		private TimerHandle timer;

		/// <summary>
		/// Local copy of FriendBonusTimeLeft. The model overwrites it on each change, and
		/// OnUpdateTimer decrements it between changes.
		/// </summary>
		private int timeLeftSeconds = -1;

		#endregion

		#region Private Logic

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			PlayerProfileVO profile = GlobalContext.GetModel<IGameState>().Profile;

			// Without a loaded public profile there is nothing to bind yet, so the widget waits
			// for PlayerProfileUpdatedSignal and binds when it arrives.
			if (profile == null || profile.PublicProfile == null)
			{
				GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().AddListener(OnPlayerProfileUpdated);
			}
			else
			{
				this.OnPlayerProfileUpdated(profile);
			}

			if (collectButton != null)
			{
				collectButton.onClick.AddListener(this.UserActionCollectFriendBonusReward);
			}

			if (infoButton != null)
			{
				// The info button runs the same action as the collect button, so it also collects
				// when the bonus is ready and toggles the popup otherwise.
				infoButton.onClick.AddListener(this.UserActionCollectFriendBonusReward);
			}

			if (this.infoVisualizer != null)
			{
				this.infoVisualizer.Hide(true);
			}

			GlobalContext.GetSignal<FriendBonusCollectedSignal>().AddListener(this.OnFriendBonusCollected);
		}

		protected virtual void OnEnable()
		{
			if (this.infoVisualizer != null)
			{
				this.infoVisualizer.Hide(true);
			}
		}

		private void OnPlayerProfileUpdated(PlayerProfileVO profile)
		{
			// Removing the old subscriptions and timer first lets this method run again, from the
			// signal or after a collection, without duplicate handlers or a second timer.
			this.CleanupHandler(profile.PublicProfile);
			// Pushing the current values through the handlers draws the widget at once instead of
			// waiting for the next change.
			this.OnUpdateFriendBonusScore(profile.PublicProfile.FriendBonusScore.Value, profile.PublicProfile.FriendBonusScore.Value);
			profile.PublicProfile.FriendBonusScore.Subscribe(this.OnUpdateFriendBonusScore);

			this.OnTimeLeftUpdated(0, profile.PublicProfile.FriendBonusTimeLeft.Value);
			profile.PublicProfile.FriendBonusTimeLeft.Subscribe(this.OnTimeLeftUpdated);
			// The timer starts only after timeLeftSeconds holds the model value, so the first tick
			// shows the real countdown.
			this.timer = GlobalContext.GetService<TimerService>().AddTimer(this.OnUpdateTimer, 1.0f, true, 0f, false);
		}

		private void OnTimeLeftUpdated(int oldValue, int newValue)
		{
			this.timeLeftSeconds = newValue;
		}

		protected override void DestroyWidget()
		{
			base.DestroyWidget();
			GlobalContext.GetSignal<PlayerProfileUpdatedSignal>().RemoveListener(this.OnPlayerProfileUpdated);

			if (GlobalContext.GetModel<IGameState>().Profile == null)
			{
				return;
			}

			var publicProfile = GlobalContext.GetModel<IGameState>().Profile.PublicProfile;
			// CleanupHandler dereferences the public profile, so it only runs when one exists.
			if (publicProfile != null)
			{
				this.CleanupHandler(publicProfile);
			}

			GlobalContext.GetSignal<FriendBonusCollectedSignal>().RemoveListener(this.OnFriendBonusCollected);
		}

		private void CleanupHandler(Friend publicProfile)
		{
			publicProfile.FriendBonusScore.Unsubscribe(this.OnUpdateFriendBonusScore);
			publicProfile.FriendBonusTimeLeft.Unsubscribe(this.OnTimeLeftUpdated);
			if (this.timer != null)
			{
				GlobalContext.GetService<TimerService>().RemoveTimer(this.timer);
				this.timer = null;
			}
		}

		/// <summary>
		/// Picks, among the area's friend-bonus rewards, the highest MinScore at or below the new
		/// score (tier reached) and the lowest MinScore above it (next tier). Example: MinScores 0,
		/// 10 and 25 with a score of 14 give prev 10 and next 25, so the text reads 4/15 and the
		/// slider gets about 0.27. When two rewards share a MinScore, the first one listed wins
		/// because both comparisons are strict.
		/// </summary>
		private void OnUpdateFriendBonusScore(int oldValue, int newValue)
		{
			AreaDefinition area = GlobalContext.GetService<MapProgressService>().GetCurrentArea();
			List<RewardDefinition> rewards = area.GetRewards(EConditionType.FRIENDBONUS_REWARD);

			RewardDefinition prevRewardDefinition = null;
			RewardDefinition nextRewardDefinition = null;
			foreach (RewardDefinition reward in rewards)
			{
				if (reward.FriendBonusDetails.MinScore <= newValue)
				{
					if (prevRewardDefinition == null || prevRewardDefinition.FriendBonusDetails.MinScore < reward.FriendBonusDetails.MinScore)
					{
						prevRewardDefinition = reward;
					}
				}

				if (reward.FriendBonusDetails.MinScore > newValue)
				{
					if (nextRewardDefinition == null || nextRewardDefinition.FriendBonusDetails.MinScore > reward.FriendBonusDetails.MinScore)
					{
						nextRewardDefinition = reward;
					}
				}
			}

			// With no higher tier the progress panel is hidden. If no tier is reached yet, the
			// panel shows but its text and slider keep their old values.
			this.levelupProgressPanel.gameObject.SetActive(nextRewardDefinition != null);
			if (nextRewardDefinition != null && prevRewardDefinition != null)
			{
				int score = newValue - prevRewardDefinition.FriendBonusDetails.MinScore;
				// maxScore cannot be zero here, since the next MinScore is above newValue and the
				// previous one is at or below it.
				int maxScore = nextRewardDefinition.FriendBonusDetails.MinScore - prevRewardDefinition.FriendBonusDetails.MinScore;

				this.levelupProgressTxt.text = score + "/" + maxScore;
				if (this.levelupProgressSlider != null)
				{
					this.levelupProgressSlider.SetProgress((float)score / (float)maxScore);
				}
			}

			if (rewardLevelInfoTxt != null && prevRewardDefinition != null)
			{
				rewardLevelInfoTxt.SetLocalizedText(new LocalizedText(prevRewardDefinition.FriendBonusDetails.FriendBonusName));
			}
		}

		private void OnUpdateTimer()
		{
			// A positive remaining time shows the countdown and hides the collect panel. At zero
			// or below, the collect panel appears.
			bool isTimedOut = this.timeLeftSeconds > 0;

			if (isTimedOut)
			{
				var localizedTimer = new LocalizedTimerWithUnits(TimeSpan.FromSeconds(timeLeftSeconds));
				timerTxt.SetLocalizedText(localizedTimer);

				collectRewardPanel.gameObject.SetActive(false);
			}
			else
			{
				collectRewardPanel.gameObject.SetActive(true);
			}

			// This decrements on every tick, so the value keeps falling below zero until the model
			// sends a new FriendBonusTimeLeft.
			timeLeftSeconds--;
		}

		private void OnFriendBonusCollected(Reward reward)
		{
			// Rebinding from the model refreshes score, tier and countdown after a collection, and
			// restarts the timer.
			this.OnPlayerProfileUpdated(GlobalContext.GetModel<IGameState>().Profile);
		}

		#endregion

		#region UserActions

		public void UserActionCollectFriendBonusReward()
		{
			// Readiness is read from the model value, not from the locally decremented
			// timeLeftSeconds.
			bool isTimedOut = GlobalContext.GetModel<IGameState>().Profile.PublicProfile.FriendBonusTimeLeft.Value <= 0;

			if (isTimedOut)
			{
				GlobalContext.GetSignal<CollectFriendBonusSignal>().Dispatch(); return;
			}

			// While the bonus is not ready, each press toggles the info popup.
			if (this.infoVisualizer.IsVisible)
			{
				this.infoVisualizer.Hide(false); return;
			}

			this.infoVisualizer.HideAndAnimateShow();
		}

		#endregion
	}
}
