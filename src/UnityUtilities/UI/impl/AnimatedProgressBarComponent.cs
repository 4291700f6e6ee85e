/*
 * Animates an image progress bar from its previous value to the new one using two preview images.
 * SetProgress records the old Progress before the base updates it. OnProgressUpdated then starts
 * AnimateBar when the object is active, or snaps all fills otherwise. On an increase, the positive
 * preview jumps to the target while the main bar grows along the curve. On a decrease, the main
 * bar jumps to the target while the negative preview shrinks from the old value.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UnityUtilities.UI.impl
{
    public class AnimatedProgressBarComponent : ImageProgressBar
    {
        #region Fields

        [SerializeField]
        protected Image positivePreviewBar;

        [SerializeField]
        protected Image negativePreviewBar;

        [SerializeField]
        private AnimationCurve barAnimationCurve;

        private float previousProgress;

        #endregion

        #region Methods

        private void OnDisable()
        {
            SetProgressImmediately(Progress);
        }

        public void SetProgressImmediately(float progress)
        {
            previousProgress = Progress;
            base.SetProgress(progress);

            // base.SetProgress may already have started AnimateBar through OnProgressUpdated;
            // stopping it here makes the change take effect without animation.
            StopAllCoroutines();

            progressBar.fillAmount = Progress;

            negativePreviewBar.fillAmount = 0;
            positivePreviewBar.fillAmount = 0;
        }

        public override void SetProgress(float progress)
        {
            previousProgress = Progress;
            base.SetProgress(progress);
        }

        protected override void OnProgressUpdated()
        {
            base.OnProgressUpdated();

            StopAllCoroutines();

            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(AnimateBar());
            }
            else
            {
                progressBar.fillAmount = Progress;
                negativePreviewBar.fillAmount = 0;
                positivePreviewBar.fillAmount = 0;
            }
        }

        private IEnumerator AnimateBar()
        {
            Image _currentPreviewBar;
            Image _currentProgressBar;

            if (previousProgress < Progress)
            {
                _currentPreviewBar = positivePreviewBar;
                _currentProgressBar = progressBar;
                negativePreviewBar.fillAmount = 0;
            }
            else
            {
                _currentPreviewBar = progressBar;
                _currentProgressBar = negativePreviewBar;
                positivePreviewBar.fillAmount = 0;
            }

            var startProgress = previousProgress;

            _currentProgressBar.fillAmount = startProgress;
            _currentPreviewBar.fillAmount = Progress;

            // The animation lasts until the last key's time, and the curve value is the lerp
            // factor. For example, going from 0.2 to 0.6 with a curve value of 0.5 puts the bar at
            // 0.4.
            var duration = barAnimationCurve[barAnimationCurve.length - 1].time;
            var currentDuration = 0f;
            while (currentDuration < duration)
            {
                var timeRatio = barAnimationCurve.Evaluate(currentDuration);
                _currentProgressBar.fillAmount = Mathf.Lerp(startProgress, Progress, timeRatio);

                currentDuration += Time.deltaTime;

                yield return null;
            }

            _currentProgressBar.fillAmount = Progress;
        }

        #endregion
    }
}
