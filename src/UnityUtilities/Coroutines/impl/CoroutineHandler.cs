/*
 * Empty MonoBehaviour that the coroutine service uses as a host to run coroutines on.
 */
using UnityEngine;

namespace UnityUtilities.Coroutines.impl
{
    public class CoroutineHandler : MonoBehaviour
    {
    }
}
