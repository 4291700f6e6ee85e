/*
 * Shows the progress value as the fill amount of a UI Image, updated each time Progress changes to
 * a new clamped value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityUtilities.UI.impl
{
    public class ImageProgressBar : ProgressBar
    {
        #region Fields

        [SerializeField]
        protected Image progressBar;

        #endregion

        #region Methods

        protected override void OnProgressUpdated()
        {
            base.OnProgressUpdated();

            progressBar.fillAmount = Progress;
        }

        #endregion
    }
}
