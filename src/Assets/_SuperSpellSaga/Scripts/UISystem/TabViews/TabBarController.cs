/*
 * Binds a TabView of panels to a TabBar of buttons so that each mirrors the other. The constructor
 * empties both and subscribes to their events. A focus change in the view reselects the bar button
 * for that panel. A bar selection, when interaction is enabled, scrolls the view to that panel's
 * index. AddTab adds a panel and its button together, so the two stay in the same order.
 */
namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    public class TabBarController
    {
        private readonly TabView tabView;
        private readonly TabBar tabBar;

        private bool isInteractible = true;
        public TabBarController(TabView tabView, TabBar tabBar)
        {
            this.tabView = tabView;
            this.tabBar = tabBar;

            tabView.ClearTabs(true);
            tabBar.ClearButtons();

            tabView.OnTabChanged.AddListener(OnTabChanged);
            tabBar.OnTabSelected.AddListener(OnTabSelected);
        }

        public void AddTab(TabPanel panel)
        {
            tabView.AddTab(panel);
            tabBar.AddButton(panel.TabBarButton);

            // The bar is synced to the view's focused panel directly only when the first tab is
            // added.
            if (tabView.TabCount == 1) // First tab
            {
                tabBar.SetSelectedTab(tabView.FocusedTabPanel);
            }
        }

        public void SetFocusedTab(int tab)
        {
            tabView.FocusTab(tab);
        }

        public void ClearTabs()
        {
            tabBar.ClearButtons();
            tabView.ClearTabs(true);
        }

        private void OnTabChanged(int tab)
        {
            TabPanel focusedPanel = tabView.GetTabAtIndex(tab);
            tabBar.SetSelectedTab(focusedPanel);
        }

        private void OnTabSelected(TabPanel tab)
        {
            if (isInteractible)
            {
                // The index comes from the view, so the tapped panel must already have been added
                // through AddTab.
                int tabIndex = tabView.GetTabIndex(tab);
                tabView.JumpToClosestTabAndScroll(tabIndex);
            }
        }

        public void SetInteractible(bool isInteractible)
        {
            this.isInteractible = isInteractible;
            tabBar.SetInteractible(isInteractible);
        }
    }
}
