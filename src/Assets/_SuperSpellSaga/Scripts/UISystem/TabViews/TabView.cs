/*
 * Lays out TabPanel children of content as a strip of viewport-sized pages along one axis, and
 * moves content so one page fills the viewport. UpdateLayout drives the RectTransforms of content
 * and every panel through a DrivenRectTransformTracker and reruns on size, parent, child and
 * animation changes. Focus is kept as an index: FocusTab jumps content to a page, ScrollToTab
 * tweens it there with DOTween, and the ContentPosition setter lets input move it freely and then
 * picks the nearest page. Each index change fires OnTabChanged, and CullTabs shows or hides panels
 * from the current offset.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.UISystem.TabViews
{
    [DisallowMultipleComponent]
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class TabView : UIBehaviour
    {
        [SerializeField] private EOrientation orientation;
        [SerializeField] private float spacing;
        [SerializeField] private Ease scrollEase;
        [SerializeField] private RectTransform content;
        /// <summary>
        /// A value of zero or less turns ScrollToTab and JumpToClosestTabAndScroll into instant
        /// jumps through FocusTab.
        /// </summary>
        [SerializeField] private float scrollDuration = .5f;

        /// <summary>
        /// Invoked with the new index whenever UpdateFocusedTab changes FocusedTabIndex; resets to
        /// -1 in RemoveTab and ClearTabs do not invoke it.
        /// </summary>
        public TabChangedEvent OnTabChanged;

        private readonly List<TabPanel> tabPanels = new List<TabPanel>();

        private DrivenRectTransformTracker tracker;
        private Tweener runningTweener;
        private RectTransform rectTransform;

        /// <summary>
        /// -1 means no tab is focused.
        /// </summary>
        public int FocusedTabIndex { get; private set; }
        public bool HasFocus { get; private set; }

        public TabPanel FocusedTabPanel
        {
            get { return IsValidTabIndex(FocusedTabIndex) ? tabPanels[FocusedTabIndex] : null; }
        }

        public EOrientation Orientation
        {
            get { return orientation; }
        }

        public int TabCount
        {
            get { return tabPanels.Count; }
        }

        public RectTransform Viewport
        {
            get
            {
                if (rectTransform == null)
                {
                    rectTransform = GetComponent<RectTransform>();
                }

                return rectTransform;
            }
        }

        public Vector2 ContentPosition
        {
            get { return content != null ? content.anchoredPosition : Vector2.zero; }
            // Used by drag input: after content moves, the focused index is recomputed from the
            // new offset and visibility is updated.
            set
            {
                content.anchoredPosition = value;
                UpdateFocusedTabByPosition();
                CullTabs();
            }
        }

        public Rect ContentRect
        {
            get { return content.rect; }
        }

        public Rect ViewportRect
        {
            get { return Viewport.rect; }
        }

        protected override void Awake()
        {
            base.Awake();
            // -1 makes the AddTab calls from CollectTabPanels focus the closest panel while
            // playing, and keeps FocusTab(0) from being skipped as already focused.
            FocusedTabIndex = -1;
            CollectTabPanels();
            UpdateLayout();
            FocusTab(0);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLayout();
        }

        protected override void OnDisable()
        {
            // Releases the driven properties on content and panels while disabled, then requests a
            // layout rebuild.
            tracker.Clear();
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            UpdateLayout();
        }

        protected override void OnTransformParentChanged()
        {
            UpdateLayout();
        }

        /// <summary>
        /// Declared virtual rather than override; Unity still calls it by name as a message
        /// whenever children are added or removed.
        /// </summary>
        protected virtual void OnTransformChildrenChanged()
        {
            UpdateLayout();
        }

        protected override void OnDidApplyAnimationProperties()
        {
            UpdateLayout();
        }

        public void SetFocus(bool hasFocus)
        {
            // Only a real change is passed on, and only the focused panel is told.
            if (hasFocus != HasFocus)
            {
                HasFocus = hasFocus;

                if (FocusedTabPanel != null)
                {
                    FocusedTabPanel.SetFocused(hasFocus);
                    CullTabs();
                }
            }
        }

        public TabPanel GetTabAtIndex(int index)
        {
            return IsValidTabIndex(index) ? tabPanels[index] : null;
        }

        public int GetTabIndex(TabPanel panel)
        {
            return tabPanels.IndexOf(panel);
        }

        public int AddTab(TabPanel panel)
        {
            // Adding a panel twice returns its existing index without reparenting or relaying it.
            var alreadyContainedIndex = tabPanels.IndexOf(panel);
            if (alreadyContainedIndex >= 0)
            {
                return alreadyContainedIndex;
            }

            tabPanels.Add(panel);
            panel.transform.SetParent(content, false);
            UpdateLayout();

            // Panels are initialized, and focus assigned, only while playing; in edit mode they
            // are only laid out.
            if (Application.isPlaying)
            {
                panel.Initialize();

                if (FocusedTabIndex < 0)
                {
                    FocusClosestTab();
                }
            }

            // A new panel always goes to the end, so its index is Count - 1.
            return tabPanels.Count - 1;
        }

        public void AddTabs(List<TabPanel> panels)
        {
            foreach (var tabPanel in panels)
            {
                AddTab(tabPanel);
            }
        }

        public void RemoveTab(int tabIndex)
        {
            if (IsValidTabIndex(tabIndex))
            {
                // The panel is not reparented or destroyed; it stays under content but is no
                // longer laid out, driven or culled by this view.
                tabPanels.RemoveAt(tabIndex);
                UpdateLayout();

                // Resetting to -1 first keeps FocusTab from skipping the nearest index as already
                // focused.
                if (FocusedTabIndex == tabIndex)
                {
                    FocusedTabIndex = -1;
                    FocusClosestTab();
                }
            }
        }

        public void ClearTabs(bool destroyPanels)
        {
            if (destroyPanels)
            {
                foreach (var tabPanel in tabPanels)
                {
                    Destroy(tabPanel.gameObject);
                }
            }

            // The list is emptied whether or not the panels were destroyed.
            tabPanels.Clear();
            FocusedTabIndex = -1;
            UpdateLayout();
        }

        public void ScrollToClosestTab()
        {
            var closestTabIndex = GetClosestTabIndex();
            ScrollToTab(closestTabIndex);
        }

        public void FocusClosestTab()
        {
            var closestTabIndex = GetClosestTabIndex();
            FocusTab(closestTabIndex);
        }

        public void FocusTab(int index)
        {
            if (index == FocusedTabIndex || !IsValidTabIndex(index))
            {
                return;
            }

            if (IsValidTabIndex(FocusedTabIndex))
            {
                tabPanels[FocusedTabIndex].SetFocused(false);
            }

            // Content jumps without a tween, so the tab is in place before it is told it has
            // focus.
            var localPosition = GetContentPositionForTab(index);
            content.anchoredPosition = localPosition;
            UpdateFocusedTab(index);
            InformFocusedTab();
            // Culling needs the panels' canvas groups, which they get only when AddTab initializes
            // them while playing; in edit mode the collected panels stay as they are.
            if (Application.isPlaying)
            {
                CullTabs();
            }
        }

        public void ScrollToTab(int index)
        {
            if (scrollDuration <= 0f)
            {
                FocusTab(index);
                return;
            }

            if (IsValidTabIndex(index))
            {
                // Stopping a running tween also recomputes focus from where it stopped, so the
                // panel unfocused next is the one actually focused.
                StopScrolling();

                if (IsValidTabIndex(FocusedTabIndex))
                {
                    var previousTab = tabPanels[FocusedTabIndex];
                    previousTab.SetFocused(false);
                }

                // The index, and OnTabChanged, change as the scroll starts; the panel gets
                // SetFocused(true) only in OnScrollCompleted.
                UpdateFocusedTab(index);

                var localPosition = GetContentPositionForTab(index);
                runningTweener = content.DOAnchorPos(localPosition, scrollDuration).SetEase(scrollEase)
                                        .OnUpdate(OnScrollUpdate).OnComplete(OnScrollCompleted);
            }
            else if (tabPanels.Count > 0)
            {
                // An out-of-range index, such as ScrollToNextTab on the last tab, settles on the
                // nearest page instead.
                ScrollToClosestTab();
            }
        }

        public void JumpToClosestTabAndScroll(int index)
        {
            if (scrollDuration <= 0f)
            {
                FocusTab(index);
                return;
            }

            if (index != FocusedTabIndex && IsValidTabIndex(index))
            {
                // Jumps to the neighbour of the target and animates only the last page, e.g.
                // focused 0, target 5 jumps to 4 then scrolls to 5; focused 7, target 2 jumps to
                // 3.
                var closerTabIndex = FocusedTabIndex > index ? index + 1 : index - 1;
                FocusTab(closerTabIndex);
                ScrollToTab(index);
            }
        }

        public void StopScrolling()
        {
            if (runningTweener != null && runningTweener.IsActive())
            {
                runningTweener.Kill();
                runningTweener = null;
                // Focus is re-derived from the offset where the tween stopped.
                UpdateFocusedTabByPosition();
            }
        }

        public void ScrollToNextTab()
        {
            // Past the last tab this falls into ScrollToTab's closest-tab branch.
            ScrollToTab(FocusedTabIndex + 1);
        }

        public void ScrollToPreviousTab()
        {
            ScrollToTab(FocusedTabIndex - 1);
        }

        public bool IsValidTabIndex(int index)
        {
            return index >= 0 && index < tabPanels.Count;
        }

        /// <summary>
        /// A tab counts as visible when its page offset is less than one viewport size from the
        /// current offset. E.g. width 800, spacing 20, content at -1000: tab 1 at -820 is 180 away
        /// and visible, tab 0 at 0 is 1000 away and hidden. The minus 1 hides a neighbour exactly
        /// one page away when spacing is zero.
        /// </summary>
        public bool IsTabVisible(int index)
        {
            var axis = (int) orientation;
            var tabPosition = GetContentPositionForTab(index)[axis];
            var tabOffset = content.anchoredPosition[axis];

            var distance = Mathf.Abs(tabOffset - tabPosition);
            return distance <= Viewport.rect.size[axis] - 1f;
        }

        public int GetTabIndexForPosition(Vector2 position)
        {
            var axis = (int) orientation;
            // Inverse of GetContentPositionForTab: divides by the negative page stride and rounds,
            // e.g. width 800, spacing 20, offset -1000 gives -1000 / -820 = 1.22, so tab 1; the
            // result is then clamped to the valid range.
            var relativeIndex = Mathf.RoundToInt(position[axis] / (-Viewport.rect.size[axis] - spacing));
            return Mathf.Clamp(relativeIndex, 0, tabPanels.Count - 1);
        }

        public Vector2 GetContentPositionForTab(int index)
        {
            if (IsValidTabIndex(index))
            {
                // The other axis keeps its current value.
                var localPosition = content.anchoredPosition;
                var axis = (int) orientation;
                // Tab i sits at -(viewport size + spacing) * i, e.g. width 800, spacing 20, tab 3
                // gives -2460; later tabs need content moved further negative.
                localPosition[axis] = (-Viewport.rect.size[axis] - spacing) * index;
                return localPosition;
            }

            // An invalid index yields zero, the first tab's offset.
            return Vector2.zero;
        }

        public int GetClosestTabIndex()
        {
            return GetTabIndexForPosition(content.anchoredPosition);
        }

        private void OnScrollUpdate()
        {
            CullTabs();
        }

        private void OnScrollCompleted()
        {
            // The panel is told it has focus only once the tween has finished.
            InformFocusedTab();
            CullTabs();
        }

        private void UpdateFocusedTabByPosition()
        {
            var tabIndex = GetClosestTabIndex();
            UpdateFocusedTab(tabIndex);
        }

        private void UpdateFocusedTab(int tab)
        {
            if (tab != FocusedTabIndex)
            {
                FocusedTabIndex = tab;
                OnTabChanged.Invoke(FocusedTabIndex);
            }
        }

        private void InformFocusedTab()
        {
            var focusedTab = tabPanels[FocusedTabIndex];
            focusedTab.SetFocused(true);
        }

        private void CullTabs()
        {
            for (var i = 0; i < tabPanels.Count; i++)
            {
                var panel = tabPanels[i];
                // Runs over every panel, and during a scroll this happens on each tween update.
                panel.SetVisible(IsTabVisible(i));
            }
        }

        private void CollectTabPanels()
        {
            if (content == null)
            {
                return;
            }

            // Only direct children carrying a TabPanel are collected, in sibling order.
            for (var i = 0; i < content.childCount; i++)
            {
                var panel = content.GetChild(i).GetComponent<TabPanel>();
                if (panel != null)
                {
                    AddTab(panel);
                }
            }
        }

        private void UpdateLayout()
        {
            if (content == null)
            {
                return;
            }

            // Clearing before re-adding makes the tracker drive exactly the current panels,
            // releasing removed ones.
            tracker.Clear();
            tracker.Add(this, content,
                        DrivenTransformProperties.AnchoredPositionX | DrivenTransformProperties.AnchoredPositionY |
                        DrivenTransformProperties.AnchorMinX | DrivenTransformProperties.AnchorMinY |
                        DrivenTransformProperties.AnchorMaxX | DrivenTransformProperties.AnchorMaxY |
                        DrivenTransformProperties.SizeDeltaX | DrivenTransformProperties.SizeDeltaY |
                        DrivenTransformProperties.PivotX | DrivenTransformProperties.PivotY);

            var axis = (int) orientation;
            var otherAxis = axis == 0 ? 1 : 0;
            var viewportRect = Viewport.rect;

            var contentSize = Vector2.zero;
            // Content spans all pages plus spacing between them, e.g. 3 tabs, width 800, spacing
            // 20 gives 2400 + 40 = 2440.
            contentSize[axis] = tabPanels.Count * viewportRect.size[axis];
            if (tabPanels.Count > 1)
            {
                contentSize[axis] += spacing * (tabPanels.Count - 1);
            }

            content.sizeDelta = contentSize;

            // Pivot and anchors sit at the min edge along the scroll axis, while across it content
            // is centred and stretched to the parent, with a zero size offset.
            var contentPivot = Vector2.zero;
            contentPivot[otherAxis] = 0.5f;
            content.pivot = contentPivot;
            content.anchorMin = Vector2.zero;

            var contentAnchorMax = Vector2.one;
            contentAnchorMax[axis] = 0f;
            content.anchorMax = contentAnchorMax;

            var childPosition = new Vector2(0f, 0f);

            var localPosition = content.anchoredPosition;
            // The cross-axis offset is forced to 0 so content stays centred.
            localPosition[otherAxis] = 0f;
            content.anchoredPosition = localPosition;

            foreach (var panel in tabPanels)
            {
                var tabTransform = panel.RectTransform;
                var tabSizeDelta = tabTransform.sizeDelta;
                var drivenProperties = DrivenTransformProperties.AnchoredPositionX |
                                       DrivenTransformProperties.AnchoredPositionY |
                                       DrivenTransformProperties.AnchorMinX | DrivenTransformProperties.AnchorMinY |
                                       DrivenTransformProperties.AnchorMaxX | DrivenTransformProperties.AnchorMaxY |
                                       DrivenTransformProperties.SizeDeltaX | DrivenTransformProperties.SizeDeltaY;
                // Every panel is sized exactly like the viewport on both axes.
                tabSizeDelta[axis] = viewportRect.size[axis];
                tabSizeDelta[otherAxis] = viewportRect.size[otherAxis];

                var tabAnchor = Vector2.zero;
                // Panels anchor at content's min edge along the axis and at its centre across it.
                tabAnchor[otherAxis] = 0.5f;
                tabTransform.anchorMin = tabAnchor;
                tabTransform.anchorMax = tabAnchor;

                tabTransform.sizeDelta = tabSizeDelta;

                var tabAnchoredPosition = new Vector3();
                // Adds the pivot's share of a page so the panel's edge lands at childPosition,
                // e.g. pivot 0.5, width 800, spacing 20 puts the first panel at 400 and the second
                // at 1220.
                tabAnchoredPosition[axis] = childPosition[axis] + (viewportRect.size[axis] * tabTransform.pivot[axis]);
                tabAnchoredPosition[otherAxis] = childPosition[otherAxis];
                tabTransform.localPosition = tabAnchoredPosition;

                childPosition[axis] += (viewportRect.size[axis] + spacing);

                // Pivot is left out of the driven set, so each panel's own pivot stays editable;
                // the placement above reads it.
                tracker.Add(this, tabTransform, drivenProperties);
            }
        }

        [Serializable]
        public class TabChangedEvent : UnityEvent<int>
        {
        }

        public enum EOrientation
        {
            Horizontal = 0,
            Vertical = 1
        }
    }
}
