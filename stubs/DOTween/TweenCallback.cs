// Stand-in for the tween library's TweenCallback: a callback a tween runs on update or on completion.
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
