/*
 * Switches a LayoutGroup and an optional ContentSizeFitter on or off together, starting in the
 * state given by autoLayouting in Awake. RebuildLayout turns them on, forces an immediate rebuild
 * of this RectTransform, and turns them off again if they were off before. This lets a layout be
 * computed once without keeping the components running.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityUtilities.UI.impl
{
    [RequireComponent(typeof(RectTransform))]
    public class UILayouter : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private bool autoLayouting;

        [SerializeField]
        private LayoutGroup layoutGroup;

        [SerializeField]
        private ContentSizeFitter contentSizeFitter;

        private RectTransform _rectTransform;

        #endregion

        #region Properties

        public RectTransform RectTransform
        {
            get
            {
                // Cached on first access; RequireComponent keeps a RectTransform on this object.
                if (_rectTransform == null)
                {
                    _rectTransform = transform as RectTransform;
                }

                return _rectTransform;
            }
        }

        #endregion

        #region Methods

        private void Awake()
        {
            if (autoLayouting)
            {
                EnableAutoLayouting();
            }
            else
            {
                DisableAutoLayouting();
            }
        }

        public void RebuildLayout()
        {
            // wasEnabled holds true when auto layouting was off beforehand, which is the case that
            // must be restored after the rebuild.
            var wasEnabled = !autoLayouting;
            EnableAutoLayouting();
            LayoutRebuilder.ForceRebuildLayoutImmediate(RectTransform);
            if (wasEnabled)
            {
                DisableAutoLayouting();
            }
        }

        public void EnableAutoLayouting()
        {
            autoLayouting = true;
            layoutGroup.enabled = true;

            if (contentSizeFitter)
            {
                contentSizeFitter.enabled = true;
            }
        }

        public void DisableAutoLayouting()
        {
            autoLayouting = false;

            if (contentSizeFitter)
            {
                contentSizeFitter.enabled = false;
            }
            layoutGroup.enabled = false;
        }

        #endregion
    }
}
