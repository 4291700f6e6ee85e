/*
 * Base for text components with abstract text and color and a delayed setter. SetTextDelayed waits
 * the delay in a coroutine, then sets color before text.
 */
using System.Collections;
using UnityEngine;
using UnityUtilities.UI.api;

namespace UnityUtilities.UI.impl
{
    public abstract class ATextComponent : MonoBehaviour, ITextComponent
    {
        private Coroutine runningDelay;

        #region Methods

        public abstract string text { get; set; }

        public abstract Color color { get; set; }

        public Coroutine SetTextDelayed(string text, float delay)
        {
            // Passes the color read at call time, so a color change made during the wait is
            // overwritten.
            return SetTextDelayed(text, color, delay);
        }

        public Coroutine SetTextDelayed(string text, Color color, float delay)
        {
            // Only one delayed change stays pending; a new call cancels the earlier one.
            if (runningDelay != null)
            {
                StopCoroutine(runningDelay);
            }

            runningDelay = StartCoroutine(PerformDelayed(text, color, delay));
            return runningDelay;
        }

        private IEnumerator PerformDelayed(string text, Color color, float delay)
        {
            yield return new WaitForSeconds(delay);

            this.color = color;
            this.text = text;
        }

        #endregion
    }
}
