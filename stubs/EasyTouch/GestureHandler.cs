// Part of the stand-in for the touch input library: the handler of EasyTouch's gesture events.
namespace HedgehogTeam.EasyTouch
{
    public delegate void GestureHandler(Gesture gesture);
}
