// Stand-in for the DeInspektor editor extension's logging namespace (DG.DeInspektor.Logging). The
// game names this namespace in a using directive but uses nothing of it; a namespace exists for
// the compiler only once a type is in it, so this empty class is all there is.
namespace DG.DeInspektor.Logging
{
    /// <summary>
    /// Makes the namespace exist; it has no members.
    /// </summary>
    public static class DeInspektorLoggingNamespace
    {
    }
}
