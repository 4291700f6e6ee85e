/*
 * Shows one map slot and, while the slot has an active reward, a child reward widget built by the
 * factory from SetSlotRewardWidgetFactory. SetSlotData snaps the slot's look to its data, and
 * Spawn and Collect then play the animated changes. The reward widget is reused while the reward's
 * condition type stays the same. It is destroyed and rebuilt when that type changes. Clicks pass
 * the current slot to the callback given by SetClickCallback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.UISystem.Extensions;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public class MapSlotWidget : AWidget
	{
		[SerializeField]
		private Transform rewardWidgetContainer;
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private Button clickArea;

		private MapSlot slot;
		private Action<MapSlot> clickCallback;

		private SlotRewardWidget rewardWidget;
		private ISlotRewardWidgetFactory widgetFactory;

		/// <summary>
		/// Returns -1 until a definition is set.
		/// </summary>
		public int SlotId => SlotDefinition != null ? (int)SlotDefinition.Id : -1;
		public MapSlotDefinition SlotDefinition { get; private set; }

		protected override void InitializeWidget()
		{
			base.InitializeWidget();
			clickArea.onClick.AddListener(OnClicked);
		}

		public void SetInteractable(bool isInteractable)
		{
			clickArea.interactable = isInteractable;
		}

		public void SetSlotRewardWidgetFactory(ISlotRewardWidgetFactory factory)
		{
			widgetFactory = factory;
		}

		public void SetSlotDefinition(MapSlotDefinition slotDefinition)
		{
			SlotDefinition = slotDefinition;
		}

		public void SetClickCallback(Action<MapSlot> callback)
		{
			clickCallback = callback;
		}

		public void SetSlotData(MapSlot slotData)
		{
			slot = slotData;
			if (slotData == null)
			{
				ClearSlot();
			}
			else
			{
				// The slot's own visuals are hidden while a reward is active, and the reward
				// widget shows instead. The true argument snaps the animator without a transition.
				SetVisible(!slot.HasActiveMapReward(), true);
				if (slotData.HasActiveMapReward())
				{
					SetSlotReward(slotData.ActiveMapReward);
					SetInteractable(true);
				}
				else
				{
					ReleaseRewardWidget();
					SetInteractable(false);
				}
			}
		}

		public void ClearSlot()
		{
			SetVisible(false, true);
			ReleaseRewardWidget();
			SetInteractable(false);
		}

		private void SetSlotReward(MapReward reward)
		{
			// A widget is kept only if its condition type matches. For example, a quest reward
			// replacing an instant one forces a new widget.
			if (rewardWidget == null || rewardWidget.RewardConditionType != reward.RewardDefinition.ConditionType)
			{
				ReleaseRewardWidget();

				rewardWidget = widgetFactory.InstantiateWidget(reward);
				rewardWidget.transform.SetParent(rewardWidgetContainer, false);
				rewardWidget.transform.localScale = Vector3.one;
				rewardWidget.Show(true);
			}

			rewardWidget.SetReward(reward);
		}

		/// <summary>
		/// The field is nulled after Destroy, since Destroy is deferred until the end of the frame
		/// and the null test in SetSlotReward must not reuse a widget about to be destroyed.
		/// </summary>
		private void ReleaseRewardWidget()
		{
			if (rewardWidget != null)
			{
				Destroy(rewardWidget.gameObject);
				rewardWidget = null;
			}
		}

		private void SetVisible(bool isVisible, bool instant)
		{
			animator.SetBool("IsVisible", isVisible);
			if (instant)
			{
				var state = isVisible ? "Visible" : "Hidden";
				animator.Play(state);
			}
		}

		private void OnClicked()
		{
			clickCallback.TryInvoke(slot);
		}

		public void Spawn()
		{
			if (slot != null)
			{
				SetVisible(!slot.HasActiveMapReward(), false);
				if (slot.HasActiveMapReward())
				{
					// Assumes SetSlotData already created rewardWidget for this active reward.
					rewardWidget.Spawn();
				}
			}
		}

		public void Collect()
		{
			if (rewardWidget != null)
			{
				SetInteractable(false);
				// Shows the slot's own visuals again, with animation, as the reward is collected.
				SetVisible(true, false);

				rewardWidget.Collect();
			}
		}
	}
}
