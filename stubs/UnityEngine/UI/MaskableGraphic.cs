// Stand-in for the Unity engine's MaskableGraphic: a UI graphic that masks can clip; nothing is drawn or clipped.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
