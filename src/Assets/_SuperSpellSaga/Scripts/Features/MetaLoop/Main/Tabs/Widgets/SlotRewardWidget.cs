/*
 * Base for the reward views a map slot holds. RewardConditionType lets the slot decide whether an
 * existing view fits a new reward, and SetReward and ClearReward default to doing nothing.
 */
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets._SuperSpellSaga.Scripts.Meta.Map;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets
{
	public abstract class SlotRewardWidget : AWidget
	{
		protected MapReward reward { get; private set; }

		public abstract EConditionType RewardConditionType { get; }

		public virtual void SetReward(MapReward reward)
		{
		}
		public virtual void ClearReward()
		{
		}
		public abstract void Spawn();
		
		public abstract void Collect();
	}
}
