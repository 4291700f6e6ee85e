// Stand-in for the Unity engine's Logger. The game names it only in a using alias and calls none of its
// members, so it has none here; Debug does the logging.
namespace UnityEngine
{
    public class Logger
    {
    }
}
