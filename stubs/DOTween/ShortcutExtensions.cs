// Stand-in for the tween library's shortcut extensions on engine components: each DO... method starts a
// Tweener that moves the named property of the engine stand-in's component to the end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Moves the world position.</summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Run(target, () => target.position, value => target.position = value, endValue, duration, Vector3.Lerp);
        }

        /// <summary>Scales the local scale.</summary>
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Run(target, () => target.localScale, value => target.localScale = value, endValue, duration, Vector3.Lerp);
        }

        /// <summary>Moves the anchored position.</summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Tweener.Run(target, () => target.anchoredPosition, value => target.anchoredPosition = value, endValue, duration, LerpVector2);
        }

        /// <summary>Fades the colour of a UI graphic (an Image, a Text, ...).</summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Tweener.Run(target, () => target.color, value => target.color = value, endValue, duration, LerpColor);
        }

        /// <summary>Scrolls the normalized position; with snap each value is rounded to a whole number.</summary>
        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration, bool snap = false)
        {
            return Tweener.Run(
                target,
                () => target.normalizedPosition,
                value => target.normalizedPosition = snap ? new Vector2((float)System.Math.Round(value.x), (float)System.Math.Round(value.y)) : value,
                endValue,
                duration,
                LerpVector2);
        }

        private static Vector2 LerpVector2(Vector2 from, Vector2 to, float share)
        {
            return from + (to - from) * share;
        }

        private static Color LerpColor(Color from, Color to, float share)
        {
            return new Color(
                Mathf.Lerp(from.r, to.r, share),
                Mathf.Lerp(from.g, to.g, share),
                Mathf.Lerp(from.b, to.b, share),
                Mathf.Lerp(from.a, to.a, share));
        }
    }
}
