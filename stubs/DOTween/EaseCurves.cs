// Part of the stand-in for the tween library: the easing functions, mapping the elapsed share of a tween
// (0..1) to the share of the way from its start value to its end value.
namespace DG.Tweening
{
    internal static class EaseCurves
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                default:
                    return t * (2f - t);
            }
        }
    }
}
