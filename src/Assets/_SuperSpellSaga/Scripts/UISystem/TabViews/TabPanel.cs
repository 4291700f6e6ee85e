/*
 * Widget for one tab's content that tracks visibility and focus, creates its tab button on demand,
 * and exposes hooks for subclasses. The TabBarButton getter instantiates the prefab on first
 * access, links it back to this panel, and lets SetupTabBarButton customise it; later calls return
 * the same instance. SetVisible and SetFocused act only when the state changes or has never been
 * set, calling the matching hook once per transition. SetVisible also shows or hides the
 * CanvasGroup.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using UnityEngine;
using UnityUtilities.Extensions;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    [RequireComponent(typeof(RectTransform))]
    public class TabPanel : AWidget
    {
        [SerializeField] private TabBarButton buttonPrefab;
        private TabBarButton buttonInstance;

        private CanvasGroup canvasGroup;

        public TabBarButton TabBarButton
        {
            get
            {
                if (buttonInstance == null)
                {
                    buttonInstance = Instantiate(buttonPrefab);
                    buttonInstance.Tab = this;

                    SetupTabBarButton(buttonInstance);
                }

                return buttonInstance;
            }
        }

        [SerializeField] private Color unSelectedLabelColor = Color.gray;

        /// <summary>
        /// Nullable so the first SetVisible call always applies, even when it passes false; null
        /// means the state was never set.
        /// </summary>
        private bool? isVisible;
        public bool IsVisible => isVisible ?? false;

        private bool? isFocused;
        public bool IsFocused => isFocused ?? false;

        protected override void InitializeWidget()
        {
            base.InitializeWidget();

            // SetVisible toggles this CanvasGroup, so it depends on the group being assigned here
            // first.
            canvasGroup = this.RequireComponent<CanvasGroup>();
        }

        public void SetVisible(bool isNowVisible)
        {
            if (isVisible == null || isNowVisible != IsVisible)
            {
                isVisible = isNowVisible;

                if (isNowVisible)
                {
                    OnBecomeVisible();
                }
                else
                {
                    OnBecomeInvisible();
                }

                canvasGroup.SetVisible(isNowVisible);
            }
        }

        public void SetFocused(bool isNowFocused)
        {
            if (isFocused == null || isNowFocused != IsFocused)
            {
                isFocused = isNowFocused;

                if (isNowFocused)
                {
                    OnBecomeFocused();
                }
                else
                {
                    OnBecomeUnfocused();
                }
            }
        }

        /// <summary>
        /// Runs once, when the button is first created; the base version copies the panel's
        /// unselected colour onto it.
        /// </summary>
        protected virtual void SetupTabBarButton(TabBarButton button)
        {
            button.UnSelectedLabelColor = unSelectedLabelColor;
        }

        protected virtual void OnBecomeVisible()
        {
        }

        protected virtual void OnBecomeInvisible()
        {
        }

        protected virtual void OnBecomeFocused()
        {
        }

        protected virtual void OnBecomeUnfocused()
        {
        }
    }
}
