/*
 * Handles map rewards whose condition type is NONE. PrepareCollect starts the particle spawn at
 * the clicked slot as soon as the reward is collected. Play runs later in the reward sequence: it
 * flies those particles into the map tab's currency bar and counts up the granted amounts.
 * PrepareCollect has to come first, because it sets the currency flags that the consume step
 * reads.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.Widgets;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using CodeStage.AntiCheat.ObscuredTypes;
using GameUtilities.Communication.Registries.impl;
using System.Collections;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
	public class InstantMapRewardAnimator : MapRewardAnimator
	{
		[SerializeField]
		private CurrencyRewardCollectAnimator currencyAnimator;

		[SerializeField]
		private MapTabPanel mapTabPanel;

		public override EConditionType ConditionType
		{
			get
			{
				return EConditionType.NONE;
			}
		}

		public override IEnumerator Play()
		{
			int softCurrency = this.reward.GetRewardAmount(ERewardType.SOFT_CURRENCY);
			int hardCurrency = this.reward.GetRewardAmount(ERewardType.HARD_CURRENCY);
			// Yielding on the nested coroutine keeps Play running until the count-up wait ends, so
			// whatever plays this coroutine does not move on early.
			yield return base.StartCoroutine(this.currencyAnimator.ConsumeCurrencies(this.mapTabPanel.CurrencyBarController.Widget, softCurrency, hardCurrency));
		}

		public void PrepareCollect(MapReward reward)
		{
			RewardDefinition rewardDefinition = reward.RewardDefinition;
			// A currency counts as present only if its pair exists and its MinValue is above zero.
			// This decides only which particles spawn; the amounts counted up in Play come from
			// the received reward.
			RewardPair softCurrencyPair = rewardDefinition.RewardList.Find((RewardPair rewardPair) => rewardPair.RewardType == ERewardType.SOFT_CURRENCY);
			RewardPair hardCurrencyPair = rewardDefinition.RewardList.Find((RewardPair rewardPair) => rewardPair.RewardType == ERewardType.HARD_CURRENCY);
			bool hasSoftCurrency = softCurrencyPair != null && softCurrencyPair.MinValue > 0f;
			bool hasHardCurrency = hardCurrencyPair != null && hardCurrencyPair.MinValue > 0f;
			Vector3 slotPosition = this.mapTabPanel.AreaMapWidget.GetSlotPosition((int)reward.Owner.MapSlotDefinition.Id);
			base.StartCoroutine(this.currencyAnimator.SpawnCurrencies(slotPosition, hasSoftCurrency, hasHardCurrency));
		}
	}
}
