/*
 * Hosts the main menu's four tab panels: Shop, Map, HeroSelection and Social. InitializeView
 * instantiates them from prefabs and registers them with a TabBarController. OnContextChanged then
 * picks the focused tab. OnClose writes that tab back into MainDialogRuntimeState, so the next
 * opening can restore it. The currency bar and the tab panels call back into this dialog to jump
 * to the shop and to lock dragging or scrolling.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Models;
using Assets._SuperSpellSaga.Scripts.Features.Chat.Signals;
using Assets._SuperSpellSaga.Scripts.Features.Core.Services;
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Common.WidgetControllers;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Currencies.Definitions;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Shop;
using Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models;
using Assets._SuperSpellSaga.Scripts.UISystem;
using Assets._SuperSpellSaga.Scripts.UISystem.TabViews;
using Assets._SuperSpellSaga.Scripts.UISystem.View.api;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using Assets._SuperSpellSaga.Scripts.Meta.Definitions;
using Assets.Prefabed.Runtime;
using Assets.Source.Prefabed;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main {
	public class MainDialog : ADialog {
        #region ### I N S P E C T O R  - F I E L D S ###
		[SerializeField]
		private TabView tabView;
		[SerializeField]
		private TabBar tabBar;
		[SerializeField]
		private Tabs tabPrefabs;
		[SerializeField]
		private RectTransform overlayContainer;
		[SerializeField, PrefabLink]
		private CurrencyBarWidgetController currencyBarController;
		[SerializeField]
		private EMainDialogTabs startTab = EMainDialogTabs.Map;
		[SerializeField]
		private TabViewInput tabViewInput;
        #endregion
		/// <summary>
		/// Filled in InitializeView; the other methods that read it depend on that having run.
		/// </summary>
		private Tabs tabInstances;
		private TabBarController tabController;
        #region ### P U B L I C - A P I ###
		/// <summary>
		/// Ignored while tabViewInput is not draggable, for example after SetDragable(false). The
		/// enum value is used directly as the tab index.
		/// </summary>
		public void ShowTab(EMainDialogTabs tab) {
			if (tabViewInput.IsDraggable()) {
				tabView.JumpToClosestTabAndScroll((int)tab);
			}
		}
        #endregion
        #region ### P R O T E C T E D - M E T H O D S ###
		protected override void OnOpen() {
			base.OnOpen();
			GlobalContext.GetSignal<ChangeClientOnlineStatusSignal>().Dispatch(ChatModel.PlayerStatus.MENU, null);
		}
		/// <summary>
		/// The start tab is resolved in rising priority. First the inspector default, then the
		/// saved runtime state, then a MainDialogContext, then a ShowShopMainDialogContext.
		/// Example: if the saved state says Map and a shop context is present, the dialog opens on
		/// Shop.
		/// </summary>
		protected override void OnContextChanged() {
			base.OnContextChanged();
			// This local shadows the serialized field, so the inspector default itself is never
			// changed.
			EMainDialogTabs startTab = this.startTab;
			MainDialogRuntimeState runtimeState;
			if (GlobalContext.GetModel<IRuntimeStateModel>().GetRuntimeStateIfAvailable(out runtimeState)) {
				startTab = runtimeState.ActiveTab;
			}
			MainDialogContext context = GetContext<MainDialogContext>();
			if (context != null) {
				startTab = context.ActiveTab;
			}
			ShowShopMainDialogContext shopContext = GetContext<ShowShopMainDialogContext>();
			if (shopContext != null) {
				startTab = EMainDialogTabs.Shop;
				// With no currency set, the dialog only switches to Shop and does not scroll.
				if (shopContext.CurrencyToShow != null) {
					// SOFT_CURRENCY scrolls to the soft pack; every other reward type scrolls to
					// the hard pack.
					if (shopContext.CurrencyToShow.RewardType == ERewardType.SOFT_CURRENCY) {
						tabInstances.ShopTab.ScrollToSoftCurrencyPack(0f);
					}
					else {
						tabInstances.ShopTab.ScrollToHardCurrencyPack(0f);
					}
				}
			}
			tabController.SetFocusedTab((int)startTab);
		}
		protected override void OnClose() {
			base.OnClose();
			MainDialogRuntimeState runtimeState = GetRuntimeState<MainDialogRuntimeState>();
			// The focused index is stored back as the enum, and OnContextChanged reads it the next
			// time the dialog opens.
			runtimeState.ActiveTab = (EMainDialogTabs)tabView.FocusedTabIndex;
		}
		protected override void InitializeView() {
			base.InitializeView();
			tabController = new TabBarController(tabView, tabBar);
			tabInstances = new Tabs();
			// Each panel is instantiated under tabView.transform and added in this order: Shop,
			// Map, HeroSelection, Social.
			tabInstances.ShopTab = PrefabInstantiator.Instantiate<ShopTabPanel>(tabPrefabs.ShopTab, tabView.transform);
			tabInstances.ShopTab.CurrencyBarController = currencyBarController;
			tabController.AddTab(tabInstances.ShopTab);
			tabInstances.MapTab = PrefabInstantiator.Instantiate<MapTabPanel>(tabPrefabs.MapTab, tabView.transform);
			tabInstances.MapTab.OverlayContainer = overlayContainer;
			tabInstances.MapTab.CurrencyBarController = currencyBarController;
			tabInstances.MapTab.InteractionController = this;
			tabController.AddTab(tabInstances.MapTab);
			tabInstances.HeroSelectionTab = PrefabInstantiator.Instantiate<HeroSelectionTabPanel>(tabPrefabs.HeroSelectionTab, tabView.transform);
			tabController.AddTab(tabInstances.HeroSelectionTab);
			tabInstances.SocialTab = PrefabInstantiator.Instantiate<TabPanel>(tabPrefabs.SocialTab, tabView.transform);
			tabController.AddTab(tabInstances.SocialTab);
			// Reads the hero tab's TabBarButton, so it has to come after that tab is created and
			// added.
			tabInstances.ShopTab.KeyAttractionPivot = tabInstances.HeroSelectionTab.TabBarButton.transform;
			currencyBarController.Widget.SetCurrencyClickCallback(OnCurrencyClicked);
		}
		protected override void OnBecomeBackground() {
			base.OnBecomeBackground();
			// Removes tab focus while another dialog is in front; OnBecomeForeground restores it.
			tabView.SetFocus(false);
		}
		protected override void OnBecomeForeground() {
			base.OnBecomeForeground();
			tabView.SetFocus(true);
		}
        #endregion
        #region ### P R I V A T E - M E T H O D S ###
		/// <summary>
		/// Jumps to Shop, which is skipped when dragging is disabled. The scroll itself is
		/// scheduled through TimerService with 0.5f instead of running at once.
		/// </summary>
		private void OnCurrencyClicked(CurrencyDefinition currency) {
			ShowTab(EMainDialogTabs.Shop);
			GlobalContext.GetService<TimerService>().AddTimer(delegate {
				if (currency.RewardType == ERewardType.SOFT_CURRENCY) {
					tabInstances.ShopTab.ScrollToSoftCurrencyPack(0.5f);
				}
				else {
					tabInstances.ShopTab.ScrollToHardCurrencyPack(0.5f);
				}
			}, 0.5f);
		}
        #endregion
        #region ### A C T I O N - M E T H O D S ###
		public void UserActionOpenOptions() {
			GlobalContext.GetSignal<UISystem.Signals.OpenDialogSignal>().Dispatch<GameOptionsDialog>();
		}
        #endregion
        #region ### P U B L I C - M E T H O D S ###
		public bool IsTabOpened(EMainDialogTabs tab) {
			return tabView.FocusedTabIndex == (int)tab;
		}
		public bool IsAnyHeroSelected() {
			return tabInstances.HeroSelectionTab.IsAnyHeroSelected();
		}
		/// <summary>
		/// Turns both swipe dragging and tab bar button interaction on or off together.
		/// </summary>
		public void SetDragable(bool isDragable) {
			tabViewInput.SetDraggable(isDragable);
			tabController.SetInteractible(isDragable);
		}
		/// <summary>
		/// Also locks or unlocks scrolling inside the map and hero list. The shop and social tabs
		/// are not touched.
		/// </summary>
		public void SetScrollable(bool isScrollable) {
			SetDragable(isScrollable);
			tabInstances.MapTab.SetScrollable(isScrollable);
			tabInstances.HeroSelectionTab.SetScrollable(isScrollable);
		}
        #endregion
		/// <summary>
		/// The same shape is used twice: serialized for the prefabs and filled at runtime for the
		/// instances.
		/// </summary>
		[System.Serializable]
		public class Tabs {
			public ShopTabPanel ShopTab;
			public MapTabPanel MapTab;
			public HeroSelectionTabPanel HeroSelectionTab;
			public TabPanel SocialTab;
		}
	}
}
