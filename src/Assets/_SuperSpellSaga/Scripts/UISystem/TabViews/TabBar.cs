/*
 * Holds a row of tab buttons parented under this transform and keeps their selection in step with
 * the chosen TabPanel. AddButton subscribes to each button's click. When interaction is enabled, a
 * click marks the matching button selected and then raises OnTabSelected with that panel.
 * ClearButtons unsubscribes and destroys every registered button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    public class TabBar : MonoBehaviour
    {
        [System.Serializable]
        public class TabSelectedEvent : UnityEvent<TabPanel> { }

        public int ItemCount => buttons.Count;

        public TabSelectedEvent OnTabSelected;

        private readonly List<TabBarButton> buttons = new List<TabBarButton>();
        private bool IsInteractible = true;

        public void AddButton(TabBarButton button)
        {
            button.transform.SetParent(transform, false);
            button.OnClicked.AddListener(OnButtonSelected);

            buttons.Add(button);
        }

        public void ClearButtons()
        {
            foreach (var button in buttons)
            {
                button.OnClicked.RemoveListener(OnButtonSelected);
                // Unity defers Destroy to the end of the frame, so the list is emptied explicitly
                // after the loop.
                Destroy(button.gameObject);
            }

            buttons.Clear();
        }

        public void SetSelectedTab(TabPanel tab)
        {
            foreach (TabBarButton button in buttons)
            {
                // The button whose Tab is the same panel reference becomes selected; all others
                // are deselected.
                button.SetSelected(button.Tab == tab);
            }
        }

        private void OnButtonSelected(TabPanel tab)
        {
            if (IsInteractible)
            {
                SetSelectedTab(tab);
                OnTabSelected.Invoke(tab);
            }
        }

        public void SetInteractible(bool isInteractible)
        {
            IsInteractible = isInteractible;
        }
    }
}
