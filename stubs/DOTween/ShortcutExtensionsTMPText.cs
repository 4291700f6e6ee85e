// Stand-in for the tween library's text-library shortcut: DOText types a TMP text out over the duration,
// the end text replacing the start text character by character from the left.
using TMPro;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOText(this TMP_Text target, string endValue, float duration)
        {
            return Tweener.Run(target, () => target.text, value => target.text = value, endValue ?? string.Empty, duration, TypeOut);
        }

        private static string TypeOut(string from, string to, float share)
        {
            int shown = (int)System.Math.Round(to.Length * share);
            if (shown > to.Length)
            {
                shown = to.Length;
            }
            string rest = from.Length > shown ? from.Substring(shown) : string.Empty;
            return to.Substring(0, shown) + rest;
        }
    }
}
