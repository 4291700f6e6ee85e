using UnityEngine;

namespace UnityUtilities.UI.impl
{
    public class RectTransformProgressBar : ProgressBar
    {
        #region Fields

        [SerializeField]
        private RectTransform progressBar;

        [SerializeField]
        private RectTransform container;

        [SerializeField]
        private float minimalBarWidth;

        [SerializeField]
        private RectTransform.Axis axis;

        #endregion

        #region Methods

        protected override void OnProgressUpdated()
        {
            base.OnProgressUpdated();

            // The length along the axis runs from minimalBarWidth at 0 to the full container length at 1. A
            // 200-wide container with a minimum of 20 at 0.5 gives 180 * 0.5 + 20 = 110.
            var maxWidth = (axis == RectTransform.Axis.Horizontal ? container.rect.width : container.rect.height) - minimalBarWidth;

            var barWidth = maxWidth*Progress + minimalBarWidth;

            progressBar.SetSizeWithCurrentAnchors(axis, barWidth);
        }

        #endregion
    }
}
