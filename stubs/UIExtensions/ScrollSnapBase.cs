// Stand-in for the UI extensions library's ScrollSnapBase: the base of the paged scroll views. It lays
// its ScrollRect's content children out as pages one view apart, keeps the current page, and on
// GoToScreen glides the content to that page over the next frames, raising OnSelectionChangeStartEvent
// when a change begins and OnSelectionChangeEndEvent (with the page) when the content has arrived.
// Dragging is raised by the host: a drag's start records where the content stood.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(ScrollRect))]
    public abstract class ScrollSnapBase : MonoBehaviour, IBeginDragHandler
    {
        /// <summary>How fast the content glides to the page asked for: the share of the way covered per second.</summary>
        private const float GlideSpeed = 7.5f;

        /// <summary>Whether a fast swipe pages on even when dragged less than half a page.</summary>
        public bool UseFastSwipe;

        /// <summary>How far, in pixels beyond a page, a fast swipe may go and still page once.</summary>
        public int FastSwipeThreshold = 100;

        /// <summary>The speed, in pixels per second, under which a swipe counts as slow.</summary>
        public int SwipeVelocityThreshold = 200;

        public UnityEvent OnSelectionChangeStartEvent = new UnityEvent();

        public UnityEvent<int> OnSelectionChangeEndEvent = new UnityEvent<int>();

        public ScrollRect _scroll_rect;

        public RectTransform _screensContainer;

        /// <summary>The size of one page: the scroll view's own rect.</summary>
        public Rect panelDimensions;

        /// <summary>How many pages there are: the children of the content.</summary>
        public int _screens = 1;

        public int _currentPage;

        /// <summary>Where the content stood when the current drag began.</summary>
        public Vector3 _startPosition;

        public bool _pointerDown;

        private bool gliding;

        private Vector3 glideTarget;

        public int CurrentPage
        {
            get { return _currentPage; }
            set { _currentPage = value; }
        }

        private void Awake()
        {
            _scroll_rect = GetComponent<ScrollRect>();
            _screensContainer = _scroll_rect.content;
        }

        private void Start()
        {
            DistributePages();
            PlaceContentOnCurrentPage();
        }

        private void Update()
        {
            if (!gliding)
            {
                return;
            }
            _screensContainer.localPosition = Vector3.Lerp(_screensContainer.localPosition, glideTarget, GlideSpeed * Time.deltaTime);
            if (Vector3.Distance(_screensContainer.localPosition, glideTarget) < 0.1f)
            {
                _screensContainer.localPosition = glideTarget;
                gliding = false;
                OnSelectionChangeEndEvent.Invoke(_currentPage);
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            gliding = false;
            _startPosition = _screensContainer.localPosition;
        }

        /// <summary>Glides to the page of that index; an index out of range is ignored.</summary>
        public void GoToScreen(int screenIndex)
        {
            if (screenIndex < 0 || screenIndex > _screens - 1)
            {
                return;
            }
            CurrentPage = screenIndex;
            GetPositionforPage(_currentPage, ref glideTarget);
            gliding = true;
            ScreenChange();
        }

        public void NextScreen()
        {
            GoToScreen(_currentPage + 1);
        }

        public void PreviousScreen()
        {
            GoToScreen(_currentPage - 1);
        }

        /// <summary>Raises the start of a page change.</summary>
        public void ScreenChange()
        {
            OnSelectionChangeStartEvent.Invoke();
        }

        /// <summary>The page nearest to that content position, within the pages there are.</summary>
        public int GetPageforPosition(Vector3 position)
        {
            int page = Mathf.RoundToInt(PageOffset(position));
            return Mathf.Clamp(page, 0, Mathf.Max(_screens - 1, 0));
        }

        /// <summary>Sets target to the content position that shows that page.</summary>
        public abstract void GetPositionforPage(int page, ref Vector3 target);

        /// <summary>How many pages along that content position lies (fractional).</summary>
        protected abstract float PageOffset(Vector3 position);

        /// <summary>Measures a page, counts the pages and lays them out one page apart.</summary>
        protected abstract void DistributePages();

        /// <summary>Puts a child on the content as a new last page, keeping the current page in view.</summary>
        public void AddChild(GameObject child, bool worldPositionStays)
        {
            child.transform.SetParent(_screensContainer, worldPositionStays);
            DistributePages();
            PlaceContentOnCurrentPage();
        }

        private void PlaceContentOnCurrentPage()
        {
            var position = _screensContainer.localPosition;
            GetPositionforPage(_currentPage, ref position);
            _screensContainer.localPosition = position;
        }
    }
}
