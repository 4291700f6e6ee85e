/*
 * Forwards messages to Unity's log at info, warning or error level, passing this GameObject as
 * context so the console entry points back to it.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class LogComponent : MonoBehaviour
    {
        public void Log(string log)
        {
            Debug.Log(log, this.gameObject);
        }

        public void LogWarning(string warning)
        {
            Debug.LogWarning(warning, this.gameObject);
        }

        public void LogError(string error)
        {
            Debug.LogError(error, this.gameObject);
        }
    }
}
