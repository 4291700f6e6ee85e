/*
 * Holds a progress value clamped to 0..1 and calls OnProgressUpdated only when that value changes.
 */
using UnityEngine;

namespace UnityUtilities.UI.impl
{
    public class ProgressBar : MonoBehaviour
    {
        #region Properties

        public float Progress { get; private set; }

        #endregion

        #region Methods

        private void Awake()
        {
            // -1 lies outside the clamped range, so the first SetProgress always notifies, even
            // with 0.
            Progress = -1;
        }

        public void ForceProgressUpdate(float progress)
        {
            // Dropping Progress 10 below any clamped value makes the next SetProgress see a change
            // and notify.
            Progress -= 10;
            SetProgress(progress);
        }

        public virtual void SetProgress(float progress)
        {
            progress = Mathf.Clamp01(progress);

            if (progress != Progress)
            {
                Progress = progress;

                OnProgressUpdated();
            }
        }

        protected virtual void OnProgressUpdated()
        {
        }

        #endregion
    }
}
