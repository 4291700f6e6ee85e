/*
 * Hides the off-screen pages of a scroll snap using CanvasGroup alpha. When a selection change
 * starts, every child of the snapper's content becomes visible so neighbouring pages show while
 * moving. When it ends, every child except the selected page goes to alpha 0.
 * selectionChangeRunning pairs the two events: repeated starts are ignored until an end arrives,
 * and an end with no start is ignored. Before the first change, children keep their original
 * alpha.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityUtilities.Extensions;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Components
{
    public class ScrollSnapCulling : MonoBehaviour
    {
        [SerializeField] private ScrollSnapBase snapper;

        private bool selectionChangeRunning;

        private void Awake()
        {
            snapper.OnSelectionChangeStartEvent.AddListener(OnSelectionChangeStarted);
            snapper.OnSelectionChangeEndEvent.AddListener(OnSelectionChangeEnded);
        }

        private void OnDestroy()
        {
            snapper.OnSelectionChangeStartEvent.RemoveListener(OnSelectionChangeStarted);
            snapper.OnSelectionChangeEndEvent.RemoveListener(OnSelectionChangeEnded);
        }

        private void OnSelectionChangeStarted()
        {
            if (!selectionChangeRunning)
            {
                selectionChangeRunning = true;
                Transform content = snapper._scroll_rect.content;
                for (int i = 0; i < content.childCount; i++)
                {
                    // Alpha only affects how a page looks; its raycast and interaction settings on
                    // the CanvasGroup are untouched.
                    content.GetChild(i).RequireComponent<CanvasGroup>().alpha = 1;
                }
            }
        }

        private void OnSelectionChangeEnded(int page)
        {
            if (selectionChangeRunning)
            {
                selectionChangeRunning = false;
                Transform content = snapper._scroll_rect.content;
                for (int i = 0; i < content.childCount; i++)
                {
                    // Page is compared against the child index, so the content's child order must
                    // match the page order.
                    if (i != page)
                    {
                        content.GetChild(i).RequireComponent<CanvasGroup>().alpha = 0;
                    }
                }
            }
        }
    }
}
