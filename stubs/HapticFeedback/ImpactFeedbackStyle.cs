// Stand-in for the native haptic feedback plugin's impact strengths.
namespace Galbezo.HapticFeedback
{
    public enum ImpactFeedbackStyle
    {
        Light
    }
}
