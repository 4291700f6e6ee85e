// Stand-in for the DeInspektor editor extension's attributes namespace (DG.DeInspektor.Attributes).
// The game names this namespace in a using directive but uses none of its attributes; a namespace
// exists for the compiler only once a type is in it, so this empty class is all there is.
namespace DG.DeInspektor.Attributes
{
    /// <summary>
    /// Makes the namespace exist; it has no members.
    /// </summary>
    public static class DeInspektorAttributesNamespace
    {
    }
}
