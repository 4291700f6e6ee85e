/*
 * Presents the hero-rune rewards that did not unlock a hero in batches, one batch of cells at a
 * time, revealing each cell in turn. SetRewards fills a queue, ShowRewards starts the first batch,
 * and each batch dequeues as many rewards as there are cells. Cells of a batch animate one after
 * another by passing ShowNextShardWidget as each cell's finished callback. A pointer press during
 * that reveal shows the rest of the batch at once; a later press moves to the next batch, or calls
 * Finish once the queue is empty.
 */
using System;
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.NewMatchResult;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Rewards;
using Assets._SuperSpellSaga.Scripts.Meta.Rewards;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.MatchResult
{
	public class HeroRunesRewardWidget 
		: RewardWidget<HeroRunesReward>
		, IPointerDownHandler
	{
		private enum EStates
		{
			None,
			Presenting,
			WaitingForClick
		}
		
		[SerializeField]
		private int shardRewardsPerBatch = 3;

		[SerializeField]
		private HeroRuneRewardCell shardRewardWidgetPrefab;

		[SerializeField]
		private UILayouter shardRewardList;

		/// <summary>
		/// Rewards not yet put into a batch; filled by SetRewards and drained by
		/// ShowNextShardBatch.
		/// </summary>
		private Queue<HeroRunesReward> remainingShardRewards;

		/// <summary>
		/// Cells used by the current batch, in reveal order; batchWidgetIndex is the position of
		/// the cell now animating, starting at -1 before the first.
		/// </summary>
		private List<HeroRuneRewardCell> widgetsOfBatch;
		private int batchWidgetIndex;
		/// <summary>
		/// Fixed set of cell instances created once in InitializeWidget and reused for every batch.
		/// </summary>
		private List<HeroRuneRewardCell> shardWidgets;

		private EStates currentState;

		/// <summary>
		/// Presses are ignored in the None state. While Presenting, a press does not start the next
		/// batch; it only completes the current one so the player sees every reward before moving
		/// on.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			if (this.currentState == EStates.WaitingForClick)
			{
				ShowNextShardBatch();
			}
			else if (this.currentState == EStates.Presenting)
			{
				this.currentState = EStates.WaitingForClick;
				var widgetsOfBatch = this.widgetsOfBatch;
				for (int i = 0; i < widgetsOfBatch.Count; i++)
				{
					HeroRuneRewardCell widget = widgetsOfBatch[i];
					widget.ShowInstantly();
				}
			}
		}

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			this.remainingShardRewards = new Queue<HeroRunesReward>();
			this.widgetsOfBatch = new List<HeroRuneRewardCell>();

			// With auto layouting off, the list arranges its children only when RebuildLayout is
			// called after a batch's cells are switched on.
			this.shardRewardList.DisableAutoLayouting();

			this.shardWidgets = new List<HeroRuneRewardCell>(this.shardRewardsPerBatch);
			// The batch size later comes from this list's count, so creating three cells here
			// gives batches of at most three.
			for (int i = 0; i < 3; i++)
			{
				HeroRuneRewardCell shardRewardWidget = Instantiate(this.shardRewardWidgetPrefab, this.shardRewardList.transform, worldPositionStays: false);
				this.shardWidgets.Add(shardRewardWidget);
			}
		}

		protected override bool HasRewardsToShow()
		{
			return this.remainingShardRewards.Count > 0;
		}

		/// <summary>
		/// Rewards that unlocked a hero are dropped here, so HasRewardsToShow is false when every
		/// reward is an unlock. The queue is created in InitializeWidget, so that has to run before
		/// this is called.
		/// </summary>
		public override void SetRewards(List<HeroRunesReward> rewards)
		{
			this.remainingShardRewards.Clear();
			for (int i = 0; i < rewards.Count; i += 1)
			{
				HeroRunesReward reward = rewards[i];
				if (!reward.UnlockedHero)
				{
					this.remainingShardRewards.Enqueue(reward);
				}
			}
		}

		protected override void ShowRewards()
		{
			ShowNextShardBatch();
		}

		/// <summary>
		/// Example with seven queued rewards and three cells: batches of 3, 3 and 1; the press
		/// after the last batch finds the queue empty, hides the cells and calls Finish.
		/// </summary>
		private void ShowNextShardBatch()
		{
			HideShardRewardWidgets();

			var widgetsOfBatch = this.widgetsOfBatch;
			widgetsOfBatch.Clear();
			if (this.remainingShardRewards.Count > 0)
			{
				// Setup widgets for next shard batch
				var shardRewards = this.remainingShardRewards;
				var shardWidgets = this.shardWidgets;
				int widgetsOfNextBatch = Mathf.Min(shardWidgets.Count, shardRewards.Count);
				for (int i = 0; i < widgetsOfNextBatch; i += 1)
				{
					HeroRunesReward reward = shardRewards.Dequeue();
					HeroRuneRewardCell widget = shardWidgets[i];
					
					// The cell is activated before SetReward, so it is active when it receives its
					// data and when the layout is rebuilt.
					widget.gameObject.SetActive(true);
					widget.SetReward(reward);
					widgetsOfBatch.Add(widget);
				}

				this.shardRewardList.RebuildLayout();

				this.currentState = EStates.Presenting;
				// ShowNextShardWidget increments before reading, so -1 makes the first reveal use
				// index 0.
				this.batchWidgetIndex = -1;
				ShowNextShardWidget();
			}
			else
			{
				Finish();
			}
		}

		/// <summary>
		/// Each cell's Show calls this again when done, so cells reveal strictly in sequence; once
		/// the index passes the batch's end, the widget waits for a click.
		/// </summary>
		private void ShowNextShardWidget()
		{
			this.batchWidgetIndex += 1;
			if (this.batchWidgetIndex < this.widgetsOfBatch.Count)
			{
				HeroRuneRewardCell widget = this.widgetsOfBatch[this.batchWidgetIndex];
				widget.Show(finishedCallback: ShowNextShardWidget);
			}	
			else
			{
				OnShardBatchShown();
			}
		}

		private void OnShardBatchShown()
		{
			this.currentState = EStates.WaitingForClick;
		}

		private void HideShardRewardWidgets()
		{
			var shardWidgets = this.shardWidgets;
			for (int i = 0; i < shardWidgets.Count; i++)
			{
				var shardWidget = shardWidgets[i];
				// Only cells still active from the previous batch are hidden and deactivated, so
				// unused cells are left untouched.
				if (shardWidget.gameObject.activeInHierarchy)
				{
					shardWidget.Hide();
					shardWidget.gameObject.SetActive(false);
				}
			}
		}

	}
}
