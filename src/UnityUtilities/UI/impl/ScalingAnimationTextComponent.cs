/*
 * Sets the new text at once, then scales the text transform uniformly by animationCurve, frame by
 * frame, up to the curve's last key time.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnityUtilities.UI.impl
{
    public class ScalingAnimationTextComponent : AAnimatedTextComponent
    {
        #region Fields

        [SerializeField]
        private AnimationCurve animationCurve;

        #endregion

        #region Methods

        protected override IEnumerator AnimateText(string text)
        {
            if (animationCurve.length == 0)
            {
                throw new ArgumentException("The animation curve has no keys!");
            }

            TextComponent.text = text;

            var totalDuration = animationCurve[animationCurve.length - 1].time;

            var duration = 0f;

            // The scale is set only while duration is within the curve, so the last value applied
            // comes from the final frame at or before the end time.
            while (duration <= totalDuration)
            {
                var key = animationCurve.Evaluate(duration);
                TextComponent.transform.localScale = new Vector3(key, key, key);

                duration += Time.deltaTime;
                yield return null;
            }
        }

        #endregion
    }
}
