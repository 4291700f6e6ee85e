// Stand-in for the Unity engine's IMaterialModifier: a component that changes the material its graphic renders with.
namespace UnityEngine.UI
{
    public interface IMaterialModifier
    {
        Material GetModifiedMaterial(Material baseMaterial);
    }
}
