// Stand-in for the Unity engine's UI ScrollRect: keeps its content, viewport and settings; the normalized position is worked out from where the content sits in the viewport, and setting it moves the content. No dragging or inertia is simulated.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private RectTransform m_Viewport;

        [SerializeField]
        private bool m_Horizontal = true;

        [SerializeField]
        private bool m_Vertical = true;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public Vector2 velocity { get; set; }

        /// <summary>
        /// Per axis, 0 when the content's lower edge meets the viewport's lower edge and 1 when
        /// its upper edge meets the viewport's upper edge.
        /// </summary>
        public Vector2 normalizedPosition
        {
            get { return new Vector2(GetNormalizedPosition(0), GetNormalizedPosition(1)); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        private RectTransform ViewRect
        {
            get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        }

        private float GetNormalizedPosition(int axis)
        {
            if (m_Content == null || ViewRect == null)
            {
                return 0f;
            }
            float viewMin = GetMin(ViewRect.rect, axis);
            float contentMin = GetContentMin(axis);
            float hiddenLength = GetContentSize(axis) - ViewRect.rect.size[axis];
            if (hiddenLength <= 0f)
            {
                return viewMin > contentMin ? 1f : 0f;
            }
            return (viewMin - contentMin) / hiddenLength;
        }

        private void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null || ViewRect == null)
            {
                return;
            }
            float hiddenLength = GetContentSize(axis) - ViewRect.rect.size[axis];
            float newContentMin = GetMin(ViewRect.rect, axis) - value * hiddenLength;
            float offset = newContentMin - GetContentMin(axis);
            if (Mathf.Abs(offset) > 0.01f)
            {
                Vector3 localPosition = m_Content.localPosition;
                localPosition[axis] += offset;
                m_Content.localPosition = localPosition;
            }
        }

        private float GetContentMin(int axis)
        {
            // The content's lower edge is taken as its localPosition plus its scaled rect minimum,
            // which reads the content as a direct, unrotated child of the view rect; Unity's
            // ScrollRect instead transforms the content's corners into the view rect's space.
            return m_Content.localPosition[axis] + GetMin(m_Content.rect, axis) * m_Content.localScale[axis];
        }

        private static float GetMin(Rect area, int axis)
        {
            return axis == 0 ? area.x : area.y;
        }

        private float GetContentSize(int axis)
        {
            return m_Content.rect.size[axis] * m_Content.localScale[axis];
        }
    }
}
