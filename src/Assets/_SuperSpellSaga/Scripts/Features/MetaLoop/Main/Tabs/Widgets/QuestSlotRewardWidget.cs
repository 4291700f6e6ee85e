/*
 * Slot reward view for quest rewards. It shows the quest's map description and star count, a
 * countdown while the quest runs, and the first assigned hero once the quest has started.
 * SetReward resets the view for a new reward. Later changes arrive through MapSlotUpdatedSignal
 * for the slot that owns the reward, and both paths end in UpdateState. A repeating TimerService
 * timer refreshes the countdown every second, and ClearReward or DestroyWidget removes it.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Components;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Entities;
using TMPro;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Localization.Extensions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.Meta.Quests.Signals;
using GameUtilities.Communication.Registries.impl;
using Galbezo.Scripts.Logger;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class QuestSlotRewardWidget : SlotRewardWidget
	{
		private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(QuestSlotRewardWidget));

		[SerializeField]
		protected Animator animator;

		//Visuals
		[SerializeField]
		private LocalizedTextComponent notStartedTxt;
		[SerializeField]
		private TMP_Text timerTxt;
		[SerializeField]
		private HeroAnchor heroAnchor;

		private LocalizedTimer timerText;
		private TimerHandle timerHandle;
		
		private MapReward reward;

		public override EConditionType RewardConditionType => EConditionType.QUEST;

		public override void ClearReward()
		{
			ClearTimer();
		}

		public override void SetReward(MapReward reward)
		{
			base.SetReward(reward);

			// Setting the same reward again changes nothing, so a refresh with unchanged data
			// keeps the timer and hero.
			if (this.reward == reward)
				return;

			this.reward = reward;
			// A reused widget drops the previous quest's hero, so the new reward shows its own.
			heroAnchor.DestroyHero();

			notStartedTxt.SetText(new LocalizedText(reward.RewardDefinition.GetDescription(reward).MapDescription));
			
			SetStarCount(reward.RewardDefinition.StarCount);

			UpdateState(true);
		}

		private void OnMapSlotUpdated(MapSlot slot)
		{
			if (reward != null && reward.Owner == slot)
				UpdateState(false);
		}

		private void UpdateState(bool instant)
		{
			MapReward.ERewardStates state = reward.GetState();
			animator.SetInteger("State", (int)state);
			if (instant)
			{
				// This jump relies on animator states named like the ERewardStates members.
				int hash = Animator.StringToHash(state.ToString());
				animator.Play(hash);
			}
			// The null check keeps a single timer, so repeated Running updates add no more.
			if (state == MapReward.ERewardStates.Running && timerHandle == null)
			{
				timerHandle = GlobalContext.GetService<TimerService>().AddTimer(UpdateQuestTimer, 1f, true, 0f, true);
			}
			if (state != MapReward.ERewardStates.NotStarted)
			{
				// The hero is placed once and kept while the anchor holds it. Only a new reward in
				// SetReward clears it.
				if (!heroAnchor.HasHero)
				{
					// Only the first assigned hero is shown; a null entry leaves the anchor empty.
					Character character = reward.AssignedHeroes[0];
					if (character != null)
						heroAnchor.SetHero(Instantiate(character.CharacterDefinition.UiPrefab));
				}
			}
		}
		
		public override void Spawn()
		{
			animator.SetTrigger("Spawn");
		}

		public override void Collect()
		{
			animator.SetTrigger("Collect");
		}

		private void UpdateQuestTimer()
		{
			// A timer that outlives its reward removes itself on the next tick.
			if (reward == null)
			{
				LOGGER.LogWarning("Trying to update a null reward!");

				ClearTimer();
				return;
			}

			// TimeLeft is read as seconds.
			timerText.SetDuration(TimeSpan.FromSeconds(reward.TimeLeft));
			timerTxt.SetLocalizedText(timerText);
		}

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			// One LocalizedTimer serves for the widget's life. Each tick changes its duration and
			// reassigns it to the text.
			timerText = new LocalizedTimer(TimeSpan.Zero);
			timerTxt.SetLocalizedText(timerText);

			GlobalContext.GetSignal<MapSlotUpdatedSignal>().AddListener(OnMapSlotUpdated);
		}

		protected override void DestroyWidget()
		{
			base.DestroyWidget();
			reward = null;
			ClearTimer();

			GlobalContext.GetSignal<MapSlotUpdatedSignal>().RemoveListener(OnMapSlotUpdated);
		}

		private void ClearTimer()
		{
			if (timerHandle != null)
			{
				GlobalContext.GetService<TimerService>().RemoveTimer(timerHandle);
				timerHandle = null;
			}
		}

		private void SetStarCount(int starCount)
		{
			animator.SetInteger("StarCount", starCount);
		}
	}
}
