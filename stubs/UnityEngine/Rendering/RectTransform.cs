// Stand-in for the Unity engine's RectTransform: the UI rectangle transform. It keeps its anchors, pivot and size and works out its rectangle and anchored position from them and its parent's rectangle, as the engine does; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        [SerializeField]
        private Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);

        [SerializeField]
        private Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);

        [SerializeField]
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        [SerializeField]
        private Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { SetLayout(value, m_AnchorMax, m_SizeDelta, m_Pivot); }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { SetLayout(m_AnchorMin, value, m_SizeDelta, m_Pivot); }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { SetLayout(m_AnchorMin, m_AnchorMax, value, m_Pivot); }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { SetLayout(m_AnchorMin, m_AnchorMax, m_SizeDelta, value); }
        }

        /// <summary>
        /// The rectangle in local space: the size is the size delta plus the part of the parent's
        /// size that lies between the anchors, placed around the pivot.
        /// </summary>
        public Rect rect
        {
            get
            {
                Vector2 size = GetSize(m_AnchorMin, m_AnchorMax, m_SizeDelta);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        /// <summary>
        /// The pivot's position relative to the anchor reference point in the parent's rectangle.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = GetAnchorReference(m_AnchorMin, m_AnchorMax, m_Pivot);
                Vector3 local = localPosition;
                return new Vector2(local.x - reference.x, local.y - reference.y);
            }
            set
            {
                Vector2 reference = GetAnchorReference(m_AnchorMin, m_AnchorMax, m_Pivot);
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int index = (int)axis;
            Vector2 parentSize = GetParentSize();
            Vector2 newSizeDelta = m_SizeDelta;
            newSizeDelta[index] = size - parentSize[index] * (m_AnchorMax[index] - m_AnchorMin[index]);
            sizeDelta = newSizeDelta;
        }

        /// <summary>
        /// Changes the layout values while keeping the anchored position, as the engine does.
        /// </summary>
        private void SetLayout(Vector2 newAnchorMin, Vector2 newAnchorMax, Vector2 newSizeDelta, Vector2 newPivot)
        {
            Vector2 anchored = anchoredPosition;
            Vector2 oldSize = rect.size;
            m_AnchorMin = newAnchorMin;
            m_AnchorMax = newAnchorMax;
            m_SizeDelta = newSizeDelta;
            m_Pivot = newPivot;
            anchoredPosition = anchored;
            if (rect.size != oldSize)
            {
                var behaviours = new System.Collections.Generic.List<UIBehaviour>();
                GetComponents(behaviours);
                foreach (UIBehaviour behaviour in behaviours)
                {
                    behaviour.RaiseRectTransformDimensionsChange();
                }
            }
        }

        private Vector2 GetSize(Vector2 min, Vector2 max, Vector2 delta)
        {
            Vector2 parentSize = GetParentSize();
            return new Vector2(
                delta.x + parentSize.x * (max.x - min.x),
                delta.y + parentSize.y * (max.y - min.y));
        }

        private Vector2 GetAnchorReference(Vector2 min, Vector2 max, Vector2 pivotPoint)
        {
            RectTransform parentRect = parent as RectTransform;
            if (parentRect == null)
            {
                return Vector2.zero;
            }
            Rect parentArea = parentRect.rect;
            return new Vector2(
                parentArea.x + parentArea.width * (min.x + (max.x - min.x) * pivotPoint.x),
                parentArea.y + parentArea.height * (min.y + (max.y - min.y) * pivotPoint.y));
        }

        private Vector2 GetParentSize()
        {
            RectTransform parentRect = parent as RectTransform;
            return parentRect == null ? Vector2.zero : parentRect.rect.size;
        }
    }
}
