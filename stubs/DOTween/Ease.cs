// Stand-in for the tween library's Ease: the easing curves the game names or leaves unset (an unset ease,
// as in a serialized field left alone, runs the library's default curve, out-quad).
namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        OutQuad
    }
}
