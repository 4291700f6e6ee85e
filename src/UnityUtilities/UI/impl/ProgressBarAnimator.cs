/*
 * Moves a sibling ProgressBar toward a target at constant speed over a given duration, with one
 * SetProgress per frame; a new call stops the previous animation.
 */
using UnityEngine;
using Coroutine = UnityEngine.Coroutine;

namespace UnityUtilities.UI.impl
{
    [RequireComponent(typeof(ProgressBar))]
    public class ProgressBarAnimator : MonoBehaviour
    {
        #region Fields

        private ProgressBar progressBar;

        #endregion

        #region Methods

        private void Awake()
        {
            progressBar = GetComponent<ProgressBar>();
        }

        public Coroutine AnimateProgress(float progress, float animationDuration)
        {
            progress = Mathf.Clamp01(progress);
            StopAllCoroutines();
            return StartCoroutine(PerformAnimation(progress, animationDuration));
        }

        private System.Collections.IEnumerator PerformAnimation(float progress, float animationDuration)
        {
            var deltaProgress = Mathf.Abs(progressBar.Progress - progress);
            // The speed covers the whole distance in the duration. From 0.2 to 0.8 over 2 seconds,
            // that is 0.3 per second, and MoveTowards never overshoots the target.
            var speed = deltaProgress/animationDuration;

            while (animationDuration > 0)
            {
                progressBar.SetProgress(Mathf.MoveTowards(progressBar.Progress, progress, Time.deltaTime*speed));

                yield return null;

                animationDuration -= Time.deltaTime;
            }
        }

        #endregion
    }
}
