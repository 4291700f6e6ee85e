/*
 * Declares a factory that creates one SlotRewardWidget for each MapReward passed in.
 */
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Widgets;
using Assets._SuperSpellSaga.Scripts.Meta.Map;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs.Helpers
{
	public interface ISlotRewardWidgetFactory
	{
		SlotRewardWidget InstantiateWidget(MapReward reward);
	}
}
